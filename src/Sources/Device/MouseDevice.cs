/*
 * Emulates touch input with the left mouse button on non-mobile platforms, routing begin, move,
 * drag, end and double-touch events to Touchable objects. UpdateMouse converts the cursor to a
 * world point, measures movement since the last active frame and calls one handler. All handlers
 * share one TouchResult that carries the touchable where the press began.
 */
using UnityEngine;


public class MouseDevice : InputDevice
{
	public const float DblTouchTime = 0.5f;
	
	public Touchable    m_lastTouchable;
	public Camera       m_camera;
	
	/// <summary>
	/// Double-touch countdown; Update lowers it every frame and forgets the last touchable once it
	/// reaches zero.
	/// </summary>
	public float            m_dblTouchTime = DblTouchTime;
	private TouchResult     m_touchResult = new TouchResult();
	
	public MouseDevice() : base(InputDeviceType.Mouse)
	{
	}
	
	private void OnLeftBtnDown()
	{
		// After SortTouchables, Find takes the first touchable whose hit test passes; pressing
		// empty space leaves no began touchable, so the matching drag and release are ignored.
		Touchable touchable = Touchable.Touchables.Find(rhs => rhs.HitTest(m_touchResult));
		if (null == touchable)
			return;
		
		// The first press opens a 0.5-second window; a second press on the same touchable within
		// it raises DblTouch, while a press on a different one does neither.
		if (null == m_lastTouchable) {
			m_lastTouchable         = touchable;
			m_dblTouchTime          = DblTouchTime;
		}
		else if (m_lastTouchable == touchable) {
			m_lastTouchable.DblTouch(m_touchResult);
		}
		
		m_touchResult.m_beginPos					= m_touchResult.m_currentPos;
		touchable.TouchBegin(m_touchResult);
		m_touchResult.m_beganTouchable				= touchable;
	}
	
	private void OnLeftBtnUp()
	{
		if (null == m_touchResult.m_beganTouchable)
			return;
		
		Touchable endTouchable				= Touchable.Touchables.Find(rhs => rhs.HitTest(m_touchResult));
		m_touchResult.m_endedTouchable		= endTouchable;
		m_touchResult.m_beganTouchable.TouchEnd(m_touchResult);
		m_touchResult.Reset();
	}
	
	private void OnLeftBtnPressed()
	{
		if (null == m_touchResult.m_beganTouchable)
			return;

		// Presses without movement send nothing; DragStart fires once per gesture, before the
		// first move.
		if ( 0.0f == m_touchResult.m_deltaPos.magnitude )
			return;
		
		if (! m_touchResult.m_isDragStart ) {
			m_touchResult.m_isDragStart = true;
			m_touchResult.m_beganTouchable.DragStart( m_touchResult );
		}
		
		m_touchResult.m_beganTouchable.TouchMove(m_touchResult);
		m_touchResult.m_beganTouchable.DragMove(m_touchResult);
	}
	
	private void UpdateMouse()
	{
		bool leftBtnDown	= Input.GetMouseButtonDown( 0 );
		bool leftBtnUp		= Input.GetMouseButtonUp( 0 );
		bool leftBtnPressed	= Input.GetMouseButton( 0 );
		
		if (!leftBtnDown && !leftBtnUp && !leftBtnPressed)
			return;
		
		Touchable.SortTouchables();
		
		// update point
		m_touchResult.m_currentPos	= m_camera.ScreenToWorldPoint( Input.mousePosition );
		// Depth is zeroed so positions and deltas ignore the camera's z.
		m_touchResult.m_currentPos.z = 0.0f;
		m_touchResult.m_deltaPos	= ( m_touchResult.m_currentPos - m_touchResult.m_previousPos );
		
		if (leftBtnDown)
			OnLeftBtnDown();
		else if (leftBtnUp)
			OnLeftBtnUp();
		else if (leftBtnPressed)
			OnLeftBtnPressed();	
		
		// The previous position updates only on frames with button activity, so a new press
		// measures its delta from where the last one ended.
		m_touchResult.m_previousPos	= m_touchResult.m_currentPos;
	}
	
	public void
	Start()
	{
		if (Application.platform == RuntimePlatform.Android ||
			Application.platform == RuntimePlatform.IPhonePlayer)
			enabled = false;
	}
	
	public void
	Update()
	{
		if ( 0.0f >= m_dblTouchTime ) {
			m_lastTouchable = null;
		}
		
		UpdateMouse();
		m_dblTouchTime -= Time.deltaTime;
	}
}
