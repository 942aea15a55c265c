/*
 * Base for touchable controls drawn by an Image on a separate object. Start creates that object
 * when none is assigned, caches its Image, and derives the offset and center from its rect.
 * HitTest accepts a touch only when the control is active, enabled and visible and the point lies
 * inside the image's world rect. Update keeps the image color in step with the default or disable
 * color, and SetEnable forces a repaint when the control is re-enabled.
 */
using UnityEngine;

public abstract class TouchableUI : Touchable
{
	public string m_imageName;

	[SerializeField]
	protected GameObject m_image;
	protected Image m_touchableImage;

	[HideInInspector]
	public Vector3 m_offset;
	[HideInInspector]
	public Vector3 m_centerPos;

	public Color m_defaultColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	protected Color m_pressedColor = new Color(1.0f, 1.0f, 1.0f, 0.392f);
	public Color m_disableColor = Color.white;

	Color m_oldDefaultColor;

	public GameObject ImageObject { get { return m_image; } set { m_image = value; } }
	public string ImageName { get { return m_imageName; } set { m_imageName = value; } }
	public float Width { get { return m_touchableImage.Rect.width; } }
	public float Height { get { return m_touchableImage.Rect.height; } }
	/// <summary>
	/// Before Start has cached the Image, this looks it up on m_image on each access.
	/// </summary>
	public Image TouchableImage { get { if (null == m_touchableImage) return m_image.GetComponent<Image>(); return m_touchableImage; } }

	public override bool HitTest(TouchResult touchResult)
	{
		// Each gate returns false, so hidden or disabled controls never catch a touch and
		// TouchDevice's Find moves on to the next touchable.
		if (!gameObject.active) return false;
		if (!enabled) return false;

		if (!IsEnable) return false;

		if (null == m_touchableImage) return false;
		if (!m_touchableImage.renderer.enabled) return false;

		return m_touchableImage.GetRectInWorld().Contains(touchResult.m_currentPos);
	}

	public Vector3 GetOffset()
	{
		return m_offset;
	}
	
	public Vector3 GetCenterPos()
	{
		return m_centerPos;
	}

	public override void SetEnable (bool isEnable)
	{
		base.SetEnable (isEnable);

		if (isEnable)
		{
			// Black is a sentinel that differs from m_defaultColor, unless the default is itself
			// black, so the next Update repaints over the disable color.
			m_oldDefaultColor = Color.black;
		}
	}


	public virtual void Start()
	{
		if (null == m_image) CreateControl(this);

		m_touchableImage = m_image.GetComponent<Image>();

		// The offset is half the rect, so a 128x64 rect gives (64,32,0), and at position (10,20,0)
		// the center becomes (74,52,0).
		m_offset = new Vector3(m_touchableImage.Rect.width / 2.0f, m_touchableImage.Rect.height / 2.0f, 0.0f);
		m_centerPos = transform.position + m_offset;

		m_oldDefaultColor = m_defaultColor;
	}

	public virtual void Update()
	{
		if (IsEnable)
		{
			if (m_oldDefaultColor != m_defaultColor)
			{
				m_oldDefaultColor = m_defaultColor;
				// The color is applied only when it changes, so SetColor is not called every frame
				// while enabled.
				m_touchableImage.SetColor(m_defaultColor);
			}
		}
		else
		{
			// While disabled, the disable color is written every frame.
			m_touchableImage.SetColor(m_disableColor);
		}
	}

	static public void CreateControl(TouchableUI touchableUI)
	{
		// The existing image is destroyed before a new one is created, so repeated calls leave a
		// single image object.
		if (null != touchableUI.ImageObject)
		{
			// Editor Mode
			DestroyImmediate(touchableUI.ImageObject);
		}
		
		touchableUI.ImageObject = ResourceManager.CreateImage(touchableUI.m_imageName, touchableUI.gameObject);
		touchableUI.m_touchableImage = touchableUI.ImageObject.GetComponent<Image>();
	}
	
}
