/*
 * Each frame, once TouchResult is set, places this object half the Image rect's width and height
 * below and left of the touch's current position, at z -5.
 */
using UnityEngine;

public class ChaseMouseCursor : MonoBehaviour
{
	TouchResult m_touchResult;
	
	public TouchResult TouchResult{ set{ m_touchResult = value; } }
	
	public void Update()
	{
		if(m_touchResult != null)
		{
			Image image = GetComponent<Image>();
			
			Vector3 pos = m_touchResult.m_currentPos;
			pos.x -= image.Rect.width / 2.0f;
			pos.y -= image.Rect.height / 2.0f;
			pos.z = -5.0f;
			
			transform.position = pos;
		}

	}
	
	
}
