/*
 * Collects a root transform and all its descendants into m_bones depth-first, each parent before
 * its children: a root with children A (holding A1) and B gives root, A, A1, B.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("")]
public class BoneBase : MonoBehaviour
{	
	[SerializeField]
	private Transform m_root;
	[SerializeField]
	private List<Transform> m_bones = new List<Transform>();
	
	public List<Transform> Bones{ get{ return m_bones; } }
	
	/// <summary>
	/// Appends without clearing, so a second call lists every bone twice.
	/// </summary>
	public void SetBoneBase()
	{
		m_bones.Add(m_root);
		
		AddBones(m_root);
	}
	
	private void AddBones(Transform rootObject)
	{
		for(int i=0; i< rootObject.childCount; ++i)
		{
			m_bones.Add(rootObject.GetChild(i));
			if(0 < rootObject.GetChild(i).childCount)
			{
				AddBones(rootObject.GetChild(i));
			}
		}
	}
}
