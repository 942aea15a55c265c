/*
 * A Button that flips a checked flag instead of sending its action straight from touch. Toggle and
 * SetChecked update the flag, show or hide a child check mark, then call DoAction. Start builds
 * the check mark through Initialize unless it already exists, and TouchEnd here does no drag
 * handling.
 */
using UnityEngine;

public class CheckBox : Button
{
	[SerializeField]
	private bool m_isChecked = false;
	
	public GameObject m_checkedImage;
	
	public Vector3 m_checkedImageOffset = Vector3.zero;
	
	private MeshRenderer m_checkedImageRenderer;
	
	/// <summary>
	/// Setting Checked changes only the flag; the check mark and the action follow only through
	/// SetChecked or Toggle.
	/// </summary>
	public bool Checked
	{
		get
		{
			return m_isChecked;
		}
		
		set
		{
			m_isChecked = value;
		}
	}
	
	/// <summary>
	/// Needs the renderer that Initialize creates.
	/// </summary>
	public bool CheckImage
	{
		set
		{
			m_checkedImageRenderer.enabled = value;
		}
	}
	
	public override void TouchBegin(TouchResult touchResult)
	{
		m_touchableImage.SetColor(m_pressedColor);
		
		m_buttonState = ButtonState.Down;
		
		if(ReactionType.ButtonDown == m_reactionType)
		{
			Toggle();
		}
	}
	
	public override void TouchEnd(TouchResult touchResult)
	{
		m_touchableImage.SetColor(m_defaultColor);
		
		m_buttonState = ButtonState.None;
		
		if( ReactionType.ButtonUp == m_reactionType)
		{
			if(touchResult.m_beganTouchable.Equals(this))
			{
				if(touchResult.m_endedTouchable == touchResult.m_beganTouchable)
				{
					Toggle();
				}
			}
		}
	}
	
	/// <summary>
	/// Clones m_checkedImage as a child at m_checkedImageOffset and hides it; each call adds
	/// another clone.
	/// </summary>
	public void Initialize()
	{
		GameObject check = Instantiate(m_checkedImage) as GameObject;
		check.transform.parent = transform;
		check.transform.localPosition = m_checkedImageOffset;
		m_checkedImageRenderer = check.GetComponent<MeshRenderer>();
		m_checkedImageRenderer.enabled = false;
	}
	
	public override void Start()
	{
		base.Start();
		
		if(null == m_checkedImageRenderer)
		{
			Initialize();
		}
	}
	
	public void SetChecked(bool isChecked)
	{
		m_isChecked = isChecked;
		m_checkedImageRenderer.enabled = m_isChecked;
		DoAction(m_parameter);
	}
	
	public void Toggle()
	{
		m_isChecked = !m_isChecked;
		m_checkedImageRenderer.enabled = m_isChecked;
		DoAction(m_parameter);
	}
}
