using UnityEngine;


/// <summary>
///  
///  シーンを開始するときにとシーンを終わるときにフェードをかける
/// </summary>
public class Fade : MonoBehaviour
{	
	/// <param name="m_fadeTime">
	/// m_fa de time
	/// </param>
	[SerializeField]
	protected float m_fadeTime;
	
	/// <param name="m_eventComponent">
	/// m_event component
	/// </param>
	[SerializeField]
	protected Component m_eventComponent;
	
	/// <param name="m_action">
	/// m_action
	/// </param>
	[SerializeField]
	protected string m_action;
	
	/// <param name="m_fadeType">
	/// m_fa de type
	/// </param>
	[SerializeField]
	protected FadeType	m_fadeType;
	
	/// <param name="m_startType">
	/// m_start type
	/// </param>
	[SerializeField]
	protected StartType m_startType;
	
	/// <summary>
	/// m_deltaTime is the fade clock in seconds that subclasses step each frame. m_color is the
	/// image color whose alpha they drive.
	/// </summary>
	protected Image m_image;
	protected float	m_deltaTime;
	protected Color	m_color;
	
	public virtual void FadeStart()
	{
	}
	
	/// <summary>
	/// Components not set to Auto start disabled, so Update does not run until FadeStart enables
	/// them.
	/// </summary>
	private void Awake()
	{
		if(m_startType != StartType.Auto)
		{
			this.enabled = false;
		}
	}
}
