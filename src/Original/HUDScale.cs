/*
 * Stretches this object's x scale so a layout made for a 600 by 400 screen (aspect 1.5) fills the
 * UI camera's current aspect. When no camera is assigned, Awake looks one up by name, and the
 * aspect is rechecked each frame.
 */
using UnityEngine;

public class HUDScale : MonoBehaviour
{
	// what I want
	public const float c_width = 600.0f;
	public const float c_height = 400.0f;
	public const float c_aspectRatio = c_width / c_height;
	public Camera m_uiCamera;
	
	// what we're given
	public float m_currentAspectRatio = c_width / c_height;
	
	private void ModifyUIScale()
	{
		float newAspectRatio = m_uiCamera.aspect;
		if (m_currentAspectRatio == newAspectRatio)
			return;
		
		m_currentAspectRatio = newAspectRatio;
		
		Vector3 newScale = transform.localScale;
		// A 16:9 camera (aspect about 1.78) gives an x scale of about 1.19; y and z are left as
		// they are.
		newScale.x = m_currentAspectRatio / c_aspectRatio;
		transform.localScale = newScale;
	}
	
	void Awake()
	{
		if(null == m_uiCamera)
		{
			GameObject cameraObj = GameObject.Find("UI Camera");
			
			m_uiCamera = cameraObj.GetComponent<Camera>();
			
			ModifyUIScale();
		}
		else
			ModifyUIScale();
	}
	
	void Update()
	{
		ModifyUIScale();
	}
}
