/*
 * Rebinds a skinned mesh to another skeleton by bone name. CreateBoneNames records the renderer's
 * current bone names in order. ChangeBoneNames later looks each recorded name up in the BoneBase
 * on the parent object and assigns the matches as the new bone array, so the names must be
 * recorded before rebinding.
 */
using UnityEngine;
using System.Collections.Generic;
using Shared;

public class BoneName : MonoBehaviour 
{
    [SerializeField]
    private GameObject m_parentObject = null;

    private List<Transform> m_boneBaseBons = new List<Transform>();

    [SerializeField]
    private List<string> m_boneNames = new List<string>();

    public void CreateBoneNames()
    {
        m_boneNames.Clear();

        Transform[] bons = GetComponent<SkinnedMeshRenderer>().bones;
        foreach (Transform bone in bons)
        {
            m_boneNames.Add(bone.name);
        }
    }

    public void ChangeBoneNames()
    {
        if (null == m_parentObject)
        {
            // Falls back to the direct parent, so this throws when the object has no parent.
            m_parentObject = gameObject.transform.parent.gameObject;
        }

        BoneBase baseBone = m_parentObject.GetComponent<BoneBase>();
        if (null == baseBone)
        {
            // Debug.Break pauses the editor player so a missing BoneBase is noticed; the
            // renderer's bones stay unchanged.
            Debug.Break();  
            return;
        }

        List<Transform> newBons = new List<Transform>();

        m_boneBaseBons = baseBone.Bones;

        // The new array keeps the recorded order because the mesh's bone weights index the bones
        // array by position.
        for (int i = 0; i < m_boneNames.Count; i++)
        {
            Transform bone = m_boneBaseBons.Find(delegate(Transform rhs) { return rhs.name == m_boneNames[i]; });
            if (null == bone)
            {
                // One name with no match aborts the whole swap, so the renderer is never given a
                // partial array.
                return;
            }

            newBons.Add(bone);
        }

        GetComponent<SkinnedMeshRenderer>().bones = newBons.ToArray();
    }
}
