/*
 * On-screen stick. A touch on the base moves the knob m_controller toward the finger, clamped to
 * m_dragDistance from its resting position, and writes the raw finger offset to the VirtualInput
 * Horizontal and Vertical states. While pressed, Update passes that offset each frame to the
 * InputManager as movement or rotation depending on m_type. Release snaps the knob back and
 * reports Up with zero. The drag callbacks do nothing here.
 */
using UnityEngine;

public class Joystick : TouchableUI
{
	[SerializeField]
	InputManager m_inputManager;
	[SerializeField]
	JoystickType m_type;

	public VirtualInput m_virtualInput;

	Vector3 m_controllerOriginalPosition;
	public GameObject m_controller;

	Image m_controllerImage;

	bool m_isControllerPress;

	public float m_dragDistance = 64.0f;
	Vector3 m_direction;

	public override void TouchBegin(TouchResult touchResult)
	{
		m_controllerImage.SetColor(m_pressedColor);

		// m_direction keeps the unclamped offset and only the knob is clamped, so a finger 100
		// units right reports x = 100 while the knob stops 64 away.
		m_direction = touchResult.m_currentPos - m_controllerOriginalPosition;

		Vector3 newPos = m_controllerOriginalPosition + m_direction;

		float fDist = Vector3.Distance(m_controllerOriginalPosition, newPos); 
		if (fDist > m_dragDistance)
		{
			// MoveTowards steps at most m_dragDistance from the origin toward newPos, which places
			// the knob on the same line at exactly that distance.
			newPos = Vector3.MoveTowards(m_controllerOriginalPosition, newPos, m_dragDistance);
		}

		newPos.z = -1.0f;
		m_controller.transform.position = newPos;

		// Without a VirtualInput the knob still moves, but ControllerStateChange is never reached,
		// so Update forwards nothing.
		if (null == m_virtualInput) return;

		m_virtualInput.SetInputState(InputStateType.Horizontal, ButtonState.Pressed, m_direction.x);
		m_virtualInput.SetInputState(InputStateType.Vertical, ButtonState.Pressed, m_direction.y);
		// Setting the pressed flag lets Update start forwarding m_direction every frame.
		ControllerStateChange(true);
	}

	public override void TouchEnd(TouchResult touchResult)
	{
		m_controller.transform.position = m_controllerOriginalPosition;
		m_controllerImage.SetColor(m_defaultColor);

		if (null == m_virtualInput) return;

		m_virtualInput.SetInputState(InputStateType.Horizontal, ButtonState.Up, 0.0f);
		m_virtualInput.SetInputState(InputStateType.Vertical, ButtonState.Up, 0.0f);
		ControllerStateChange(false);
	}

	public override void TouchMove(TouchResult touchResult)
	{
		m_direction = touchResult.m_currentPos - m_controllerOriginalPosition;

		Vector3 newPos = m_controllerOriginalPosition + m_direction;
		newPos.z = -1.0f;

		float fDist = Vector3.Distance(m_controllerOriginalPosition, newPos); 
		if (fDist > m_dragDistance)
		{
			newPos = Vector3.MoveTowards(m_controllerOriginalPosition, newPos, m_dragDistance);
		}

		m_controller.transform.position = newPos;

		if (null == m_virtualInput) return;

		m_virtualInput.SetInputState(InputStateType.Horizontal, ButtonState.Pressed, m_direction.x);
		m_virtualInput.SetInputState(InputStateType.Vertical, ButtonState.Pressed, m_direction.y);
	}

	public override void TouchDropDown(TouchResult touchResult)
	{
	}

	public override void DragStart(TouchResult touchResult)
	{
	}

	public override void DragIn(TouchResult touchResult)
	{
	}

	public override void DragMove(TouchResult touchResult)
	{
	}

	public override void Start()
	{
		base.Start();
		// The resting position is captured once here, and ResetOriginalPosition re-captures it if
		// the knob is placed elsewhere later.
		m_controllerOriginalPosition = m_controller.transform.position;
		m_controllerImage = m_controller.GetComponent<Image>();;
	}

	public override void Update()
	{
		// base.Update is not called, so TouchableUI's color syncing does not run, and the knob
		// color is set directly in TouchBegin and TouchEnd.
		if (!m_isControllerPress) return;

		switch (m_type)
		{
		case JoystickType.Move:
			m_inputManager.UpdateMove(m_direction);
			break;
		case JoystickType.Rotation:
			m_inputManager.UpdateRotation(m_direction);
			break;
		}
	}

	void ControllerStateChange(bool isState)
	{
		m_isControllerPress = isState;

		switch (m_type)
		{
		case JoystickType.Move:
			m_inputManager.ChangeStateMove(m_isControllerPress);
			break;
		case JoystickType.Rotation:
			m_inputManager.ChangeStateRotation(m_isControllerPress);
			break;
		}
	}

	public void ResetOriginalPosition()
	{
		m_controllerOriginalPosition = m_controller.transform.position;
	}
}
