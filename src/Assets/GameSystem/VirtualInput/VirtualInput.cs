/*
 * Holds a list of typed input states and delivers each change as a message to a target component.
 * Writers set button state and value through SetInputState or directly on a state object. Update
 * then calls SendMessage on each targeted state's component, using the InputStateType name as the
 * method name, whenever the pair changed since the last delivery. Volatile states are reset after
 * delivery, which turns them into one-shot events.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class VirtualInputState
{
	public Component target;
	public InputStateType type;
	[HideInInspector]
	public ButtonState btnState = ButtonState.None;
	[HideInInspector]
	public float value;
	public bool isVolatile;
	public object parameter;

	ButtonState oldBtnState = ButtonState.None;
	float oldValue = 0; 

	/// <summary>
	/// This compares against the pair recorded at the last call and records the new one, so it
	/// returns true once per change and must not be called just to inspect the state.
	/// </summary>
	public bool IsUpdated()
	{
		if (oldBtnState != btnState || oldValue != value)
		{
			oldBtnState = btnState;
			oldValue = value;
			return true;
		}

		return false;
	}

	public void Reset()
	{
		btnState = ButtonState.None;
		value = 0;
		oldBtnState = ButtonState.None;
		oldValue = 0;
	}

}

[AddComponentMenu("")]
public class VirtualInput : MonoBehaviour
{
	public List<VirtualInputState> m_inputStateList = new List<VirtualInputState>();

	public void SetInputState(InputStateType type, ButtonState btnstate, float value)
	{
		// Find returns the first entry of that type, and a type without an entry is silently
		// ignored.
		VirtualInputState inputState = m_inputStateList.Find(rhs => rhs.type == type);
		if (null == inputState) return;
		
		inputState.type = type;
		inputState.value = value;
		inputState.btnState = btnstate;
	}

	public VirtualInputState GetInputStateProperty(InputStateType type)
	{
		return m_inputStateList.Find(rhs => rhs.type == type);
	}

	public float GetInputValue(InputStateType type)
	{
		VirtualInputState inputState = GetInputStateProperty(type);
		if (null == inputState) return 0;

		return inputState.value;
	}

	public ButtonState GetBtnState(InputStateType type)
	{
		VirtualInputState inputState = GetInputStateProperty(type);
		if (null == inputState) return ButtonState.None;

		return inputState.btnState;
	}

	public void SetTarget(InputStateType type, Component target)
	{
		VirtualInputState inputState = GetInputStateProperty(type);
		if (null == inputState) return;

		inputState.target = target;
	}


	public void Start()
	{
		foreach (VirtualInputState inputState in m_inputStateList)
		{
			inputState.Reset();
		}
	}

	public void Update()
	{
		foreach (VirtualInputState inputState in m_inputStateList)
		{
			// States without a target are skipped entirely, so their recorded pair is not updated
			// either.
			if (null == inputState.target) continue;
			
			if (inputState.IsUpdated())
			{
				// DontRequireReceiver means a target without a matching method raises no error.
				inputState.target.SendMessage(inputState.type.ToString(), inputState, SendMessageOptions.DontRequireReceiver);

				if (inputState.isVolatile)
				{
					// Reset also clears the recorded pair, so the same Down written again later
					// counts as a new change and is delivered again.
					inputState.Reset();
				}
			}
		}
	}
	
}
