/*
 * Turns Unity touches into TouchResult records keyed by finger id and sends them to the first
 * registered Touchable whose HitTest passes. Each frame UpdateTouch maps every touch to world
 * space and computes its movement since the previous frame. It sorts the registry when needed and
 * routes Began, Moved or Stationary, and Ended or Canceled phases to OnTouchDown, OnTouchPressed
 * and OnTouchUp. The touchable hit at touch start receives every later move, drag and end call for
 * that finger, even after the finger leaves it. m_lastTouchable, together with the countdown
 * m_dblTouchTime, tracks repeat touches on the same control.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchDevice : InputDevice
{
	/// <summary>
	/// With zero, a touch down sets the countdown to 0, and Update then subtracts deltaTime and
	/// clears m_lastTouchable on the next frame. So DblTouch fires only when a second touch begins
	/// on the same control within the same frame.
	/// </summary>
	public const float DblTouchTime = 0.0f;
	public Touchable m_lastTouchable;
	public float m_dblTouchTime;

	public Camera m_camera;
	public List<TouchResult> m_touchResults = new List<TouchResult>();

	public TouchDevice() : base(InputDeviceType.Touch)
	{
	}

	void OnTouchDown(TouchResult touchResult)
	{
		// Find returns the first match, and the list is sorted by ascending z, so the touchable
		// with the smallest z wins.
		Touchable touchable = Touchable.Touchables.Find(rhs => rhs.HitTest(touchResult));

		if (null == touchable) return;

		touchResult.m_beginPos = touchResult.m_currentPos;
		touchable.TouchBegin(touchResult);

		if (null == m_lastTouchable)
		{
			m_lastTouchable = touchable;
			m_dblTouchTime = DblTouchTime;
		}
		else if (m_lastTouchable == touchable)
		{
			m_lastTouchable.DblTouch(touchResult);
		}

		// OnTouchPressed and OnTouchUp ignore a record without this, so a touch that hit nothing
		// gets no further callbacks.
		touchResult.m_beganTouchable = touchable;
	}

	void OnTouchUp(TouchResult touchResult)
	{
		// A touch that began on nothing is discarded without any callback.
		if (null == touchResult.m_beganTouchable) {
			m_touchResults.Remove(touchResult);
			return;
		}
		
		Touchable touchable = Touchable.Touchables.Find(rhs => rhs.HitTest(touchResult));
		// This records whatever lies under the finger at release, which may differ from the
		// touchable that began the touch.
		touchResult.m_endedTouchable = touchable;

		touchResult.m_beganTouchable.TouchEnd(touchResult);
		touchResult.Reset();

		m_touchResults.Remove(touchResult);
	}

	void OnTouchPressed(TouchResult touchResult)
	{
		if (null == touchResult.m_beganTouchable) return;
		// Stationary frames with zero movement produce no callbacks.
		if (touchResult.m_deltaPos.magnitude == 0.0f) return;

		if (!touchResult.m_isDragStart)
		{
			touchResult.m_isDragStart = true;
			touchResult.m_beganTouchable.DragStart(touchResult);
		}

		touchResult.m_beganTouchable.TouchMove(touchResult);
		touchResult.m_beganTouchable.DragMove(touchResult);
	}

	void UpdateTouch()
	{
		Touch[] touches = Input.touches;
		if (touches.Length == 0) {
			// With no touches, all finger records are dropped at once.
			m_touchResults.Clear();
			return;
		}

		for (int i = 0; i < touches.Length; i++) {
			Touch rhsTouch = touches[i];

			// The same finger reuses its record across frames, which keeps m_beganTouchable and
			// m_previousPos.
			TouchResult touchResult = m_touchResults.Find(rhs => rhs.m_fingerId == rhsTouch.fingerId);
			if (touchResult == null)
			{
				touchResult = new TouchResult();
				touchResult.m_fingerId = rhsTouch.fingerId;
				m_touchResults.Add(touchResult);
			}

			touchResult.m_currentPos = m_camera.ScreenToWorldPoint(rhsTouch.position);
			// Depth is dropped, so movement and hit tests work on the screen plane only.
			touchResult.m_currentPos.z = 0.0f;

			touchResult.m_deltaPos = touchResult.m_currentPos - touchResult.m_previousPos;

			// Touch
			{
				if (rhsTouch.phase == TouchPhase.Began)
				{
					Touchable.SortTouchables();
					OnTouchDown(touchResult);
				}
				else if (rhsTouch.phase == TouchPhase.Moved || rhsTouch.phase == TouchPhase.Stationary)
				{
					Touchable.SortTouchables();
					OnTouchPressed(touchResult);
				}
				else if (rhsTouch.phase == TouchPhase.Ended || rhsTouch.phase == TouchPhase.Canceled)
				{
					Touchable.SortTouchables();
					OnTouchUp(touchResult);
				}
			}

			// This is stored after dispatch, so the next frame's delta measures movement since
			// this frame.
			touchResult.m_previousPos = touchResult.m_currentPos;
		}
	}

	public void Update()
	{
		if (m_dblTouchTime <= 0.0f)
		{
			m_dblTouchTime = 0.0f;
			m_lastTouchable = null;
		}

		UpdateTouch();

		// The countdown is decremented after touches are handled, so a value set during this frame
		// expires on the next Update.
		m_dblTouchTime -= Time.deltaTime;
	}
}
