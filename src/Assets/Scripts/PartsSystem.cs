/*
 * Dresses this object in item models, one part per item type. For each item, it looks up the table
 * property, creates the model at its path under this object with zero local offset and rotation,
 * then has every BoneName in the new part change its bone names.
 */
using UnityEngine;
using System.Collections.Generic;
using Shared.Table;

public class PartsSystem : MonoBehaviour
{
    private Dictionary<string, GameObject> m_parts = new Dictionary<string, GameObject>();

    public void AttachEquipItem(GameObject player, List<ItemElement> items)
    {
        foreach (ItemElement item in items)
        {
            AttachItem(item.ItemType.ToString(), item.Name);
        }
    }

    public void AttachItem(string itemType, string itemName)
    {
        ItemProperty property = Table<ItemProperty>.GetProperty(itemName);

        // Attaching an item of a type already worn destroys the earlier part first, so a new hair
        // replaces the old one.
        if (m_parts.ContainsKey(itemType))
        {
            Destroy(m_parts[itemType]);
        }

        GameObject part = ResourceManager.Instance.CreateItem(property.ItemPath);
        if (null == part)
            return;
        part.transform.parent = gameObject.transform;
        part.transform.localPosition = Vector3.zero;
        part.transform.localRotation = Quaternion.identity;
        m_parts[itemType] = part;

        foreach (BoneName bone in part.GetComponentsInChildren<BoneName>())
        {
            bone.ChangeBoneNames();
        }
    }
}
