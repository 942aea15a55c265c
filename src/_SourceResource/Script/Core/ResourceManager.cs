/*
 * Loads every asset under five Resources folders (ui, materials, item, object, sound) into
 * per-category lists held by one lazily created shared instance, then hands out instantiated
 * copies by asset name. Each category follows the same path: PreLoad appends the Resources.LoadAll
 * result, Reload clears the list and preloads again, Retrieve finds the stored asset by name and
 * exact type, and Create instantiates it. Lookups find nothing until the matching PreLoad or
 * Reload has run, because the lists start empty. UI, material, item and sound creation first
 * search a second "current" list by name and return that object instead of making a copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ResourceManager
{
    public static ResourceManager s_resourceManager;
    List<UnityEngine.Object> m_uiList = new List<UnityEngine.Object>();
    List<GameObject> m_currentUIList = new List<GameObject>();
    List<UnityEngine.Object> m_materialList = new List<UnityEngine.Object>();
    List<Material> m_currentMaterialList = new List<Material>();
    List<UnityEngine.Object> m_itemList = new List<UnityEngine.Object>();
    List<GameObject> m_currentItemList = new List<GameObject>();
    List<UnityEngine.Object> m_objectList = new List<UnityEngine.Object>();
    List<UnityEngine.Object> m_soundList = new List<UnityEngine.Object>();
    List<GameObject> m_currentSoundList = new List<GameObject>();

    /// <summary>
    /// Created on first access and kept afterwards; every later call returns the same instance, so
    /// all callers share the loaded lists.
    /// </summary>
    public static ResourceManager Instance
    {
        get
        {
            if (s_resourceManager == null)
            {
                s_resourceManager = new ResourceManager();
            }
            return s_resourceManager;
        }
    }

    /// <summary>
    /// Rebuilds all five asset lists; each reload touches only its own list, so the order of these
    /// calls has no effect on the result.
    /// </summary>
    public void AllReload()
    {
        ReloadItem();
        ReloadMaterial();
        ReloadUI();
        ReloadObject();
        ReloadSound();
    }

    public GameObject RetrieveUI(string key)
    {
        // Resources.LoadAll returns every asset type in the folder, so the exact GameObject type
        // check skips textures or other assets that share the prefab's name; when several match,
        // the first in load order wins.
        UnityEngine.Object find = m_uiList.Find((rhs) => rhs.name == key && rhs.GetType() == typeof(GameObject));
        if (null == find)
        {
            // Debug.Break pauses the editor so a missing name is noticed at once; the caller still
            // receives null.
            Debug.Break();
            return null;
        }
        return find as GameObject;
    }

    public GameObject CreateUI(string key)
    {
        // An object already in the current list under this name is handed back as is, and no new
        // copy is made.
        GameObject UI = m_currentUIList.Find((rhs) => rhs.name == key);
        if (null != UI) return UI;

        UI = RetrieveUI(key);

        UI = UnityEngine.Object.Instantiate(UI) as GameObject;
        // Setting the parent keeps the world position, so the prefab's own position is saved here
        // and reapplied as the local position under the HUD object; a prefab at (0, 50, 0) ends up
        // 50 units above HUD's origin.
        Vector3 prevPos = UI.transform.position;

        UI.transform.parent = GameObject.Find("HUD").transform;
        UI.transform.localPosition = prevPos;

        return UI;
    }

    public GameObject CreateUI(string key, bool isOverlap)
    {
        GameObject UI = m_currentUIList.Find((rhs) => rhs.name == key);
        // With isOverlap true a new copy is made even when one already exists; this overload also
        // leaves the copy without a parent.
        if (null != UI && !isOverlap)
        {
            return UI;
        }

        UI = RetrieveUI(key);

        UI = UnityEngine.Object.Instantiate(UI) as GameObject;

        return UI;
    }

    public void ReloadUI()
    {
        // Clearing first matters because PreLoadUI appends; without it each reload would add a
        // second entry for every asset, and Find would keep returning the older ones.
        m_uiList.Clear();
        PreLoadUI();
    }

    public void PreLoadUI()
    {
        UnityEngine.Object[] arr = Resources.LoadAll("ui");

        m_uiList.AddRange(arr);
    }
    public void ClearCurrentUI()
    {
        if (0 < m_currentUIList.Count)
            m_currentUIList.Clear();
    }

    public Material RetrieveMaterial(string key)
    {
        UnityEngine.Object find = m_materialList.Find((rhs) => rhs.name == key && rhs.GetType() == typeof(Material));
        if (null == find)
        {
            Debug.Break();
            return null;
        }
        return find as Material;
    }

    public Material CreateMaterial(string key)
    {
        Material material = m_currentMaterialList.Find((rhs) => rhs.name == key);
        if (null != material) return material;

        material = RetrieveMaterial(key);

        // Instantiating gives the caller its own Material, so changing its properties does not
        // alter the shared loaded asset.
        material = UnityEngine.Object.Instantiate(material) as Material;

        return material;
    }

    public void ReloadMaterial()
    {
        m_materialList.Clear();
        PreLoadMaterial();
    }

    public void PreLoadMaterial()
    {
        UnityEngine.Object[] arr = Resources.LoadAll("materials");

        m_materialList.AddRange(arr);
    }

    public GameObject RetrieveItem(string key)
    {
        // An empty list means items were never loaded, so this returns null without the
        // Debug.Break pause used for an unknown name.
        if (m_itemList.Count == 0)
        {
            return null;
        }

        UnityEngine.Object find = m_itemList.Find((rhs) => rhs.name == key && rhs.GetType() == typeof(GameObject));
        if (null == find)
        {
            Debug.Break();
            return null;
        }
        return find as GameObject;
    }

    public GameObject CreateItem(string key)
    {
        GameObject item = m_currentItemList.Find((rhs) => rhs.name == key);
        if (null != item) return item;

        item = RetrieveItem(key);
        if (null == item)
        {
            return null;
        }

        item = UnityEngine.Object.Instantiate(item) as GameObject;

        return item;
    }

    public void ReloadItem()
    {
        m_itemList.Clear();
        PreLoadItem();
    }

    public void PreLoadItem()
    {
        UnityEngine.Object[] arr = Resources.LoadAll("item");

        m_itemList.AddRange(arr);
    }

    public GameObject RetrieveObject(string key)
    {
        UnityEngine.Object find = m_objectList.Find((rhs) => rhs.name == key && rhs.GetType() == typeof(GameObject));
        if (null == find)
        {
            Debug.Break();
            return null;
        }
        return find as GameObject;
    }

    public GameObject CreateObject(string key)
    {
        GameObject go = RetrieveObject(key);
        if (null == go)
        {
            return null;
        }

        go = UnityEngine.Object.Instantiate(go) as GameObject;
        // Instantiate names the copy after the prefab with a clone suffix; resetting the name to
        // the key lets later searches by name match it.
        go.name = key;

        return go;
    }

    public void ReloadObject()
    {
        m_objectList.Clear();
        PreLoadObject();
    }

    public void PreLoadObject()
    {
        UnityEngine.Object[] arr = Resources.LoadAll("object");

        m_objectList.AddRange(arr);
    }

    public GameObject RetrieveSound(string key)
    {
        UnityEngine.Object find = m_soundList.Find((rhs) => rhs.name == key && rhs.GetType() == typeof(GameObject));
        if (null == find)
        {
            Debug.Break();
            return null;
        }
        return find as GameObject;
    }

    public GameObject CreateSound(string key)
    {
        GameObject UI = m_currentSoundList.Find((rhs) => rhs.name == key);
        if (null != UI) return UI;

        UI = RetrieveSound(key);

        UI = UnityEngine.Object.Instantiate(UI) as GameObject;

        return UI;
    }

    public void ReloadSound()
    {
        m_soundList.Clear();
        PreLoadSound();
    }

    public void PreLoadSound()
    {
        UnityEngine.Object[] arr = Resources.LoadAll("sound");

        m_soundList.AddRange(arr);
    }

    public static GameObject CreateImage(string resourcePath, GameObject parent)
    {
        GameObject go = Instance.RetrieveUI(resourcePath);
        if (null == go)
            return null;

        GameObject image = UnityEngine.Object.Instantiate(go) as GameObject;
        image.name = go.name;

        // With a parent given, the image sits at the parent's origin with no rotation and unit
        // scale, and takes the parent's layer so cameras that cull by layer treat both alike.
        if (null != parent)
        {
            image.transform.parent = parent.transform;
            image.transform.localPosition = Vector3.zero;
            image.transform.localRotation = Quaternion.identity;
            image.transform.localScale = Vector3.one;
            image.layer = parent.layer;
        }

        Image ImageComponent = image.GetComponent<Image>();
        ImageComponent.CreateQuad();

        return image;
    }
}
