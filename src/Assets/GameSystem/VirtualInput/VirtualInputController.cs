/*
 * Turns button callbacks and axis reads into writes on VirtualInput states, which
 * VirtualInput.Update then delivers to their targets. Arrow pairs set Pressed with a value of plus
 * or minus one, and their release methods clear it. Horizontal and Vertical read the Unity axes
 * with a 0.1 dead zone. Action methods set Down. Every method dereferences the state it looks up,
 * so the controlled VirtualInput must contain an entry for each type used.
 */
using UnityEngine;

public class VirtualInputController : MonoBehaviour
{
	public VirtualInput m_controlledVirtualInput;

	public void LeftArrowPressed()
	{
		VirtualInputState v = m_controlledVirtualInput.GetInputStateProperty(InputStateType.Horizontal);

		v.btnState = ButtonState.Pressed;
		v.value = -1.0f;
	}
	public void LeftArrowUp()
	{
		VirtualInputState v = m_controlledVirtualInput.GetInputStateProperty(InputStateType.Horizontal);
		// A release clears the axis only while it still holds this arrow's value, so pressing left
		// then right and then releasing left leaves right pressed at 1.
		if (v.value != -1.0f) return;
		
		v.btnState = ButtonState.Up;
		v.value = 0.0f;
	}

	public void RightArrowPressed()
	{
		VirtualInputState v = m_controlledVirtualInput.GetInputStateProperty(InputStateType.Horizontal);

		v.btnState = ButtonState.Pressed;
		v.value = 1.0f;
	}
	public void RightArrowUp()
	{
		VirtualInputState v = m_controlledVirtualInput.GetInputStateProperty(InputStateType.Horizontal);
		if (v.value != 1.0f) return;
		
		v.btnState = ButtonState.Up;
		v.value = 0.0f;
	}

	public void UpArrowPressed()
	{
		VirtualInputState v = m_controlledVirtualInput.GetInputStateProperty(InputStateType.Vertical);

		v.btnState = ButtonState.Pressed;
		v.value = 1.0f;
	}
	public void UpArrowUp()
	{
		VirtualInputState v = m_controlledVirtualInput.GetInputStateProperty(InputStateType.Vertical);
		if (v.value != 1.0f) return;
		
		v.btnState = ButtonState.Up;
		v.value = 0.0f;
	}

	public void DownArrowPressed()
	{
		VirtualInputState v = m_controlledVirtualInput.GetInputStateProperty(InputStateType.Vertical);
		
		v.btnState = ButtonState.Pressed;
		v.value = -1.0f;
	}
	public void DownArrowUp()
	{
		VirtualInputState v = m_controlledVirtualInput.GetInputStateProperty(InputStateType.Vertical);
		if (v.value != -1.0f) return;
		
		v.btnState = ButtonState.Up;
		v.value = 0.0f;
	}

	public void Horizontal()
	{
		float h = Input.GetAxis("Horizontal");
		VirtualInputState v = m_controlledVirtualInput.GetInputStateProperty(InputStateType.Horizontal);
		
		// Dead zone: h = 0.05 writes Up and 0, while h = 0.3 writes Pressed and 0.3. Writing Up
		// every idle frame is not redelivered, because IsUpdated only reports changes.
		if (Mathf.Abs(h) < 0.1f)
		{
			v.btnState = ButtonState.Up;
			v.value = 0.0f;
			return;
		}
		
		v.btnState = ButtonState.Pressed;
		v.value = h;
	}

	public void Vertical()
	{
		float h = Input.GetAxis("Vertical");
		VirtualInputState v = m_controlledVirtualInput.GetInputStateProperty(InputStateType.Vertical);
		
		if (Mathf.Abs(h) < 0.1f)
		{
			v.btnState = ButtonState.Up;
			v.value = 0.0f;
			return;
		}
		
		v.btnState = ButtonState.Pressed;
		v.value = h;
	}

	public void Avoid()
	{
		VirtualInputState v = m_controlledVirtualInput.GetInputStateProperty(InputStateType.Avoid);
		// VirtualInput.Update delivers Down only when it differs from the last delivered pair, so
		// a repeat press reaches the target again only if the state was reset, as volatile states
		// are.
		v.btnState = ButtonState.Down;
	}

	public void Attack()
	{
		VirtualInputState v = m_controlledVirtualInput.GetInputStateProperty(InputStateType.Attack);
		v.btnState = ButtonState.Down;
	}

	public void GoToGameMenu()
	{
		VirtualInputState v = m_controlledVirtualInput.GetInputStateProperty(InputStateType.GoToGameMenu);
		v.btnState = ButtonState.Down;
	}

	public void ChangeWeapon()
	{
		VirtualInputState v = m_controlledVirtualInput.GetInputStateProperty(InputStateType.ChangeWeapon);
		v.btnState = ButtonState.Down;
	}

	public void UseSkill(ReactionParameter parameter)
	{
		VirtualInputState v = m_controlledVirtualInput.GetInputStateProperty(InputStateType.UseSkill);
		v.btnState = ButtonState.Down;
		// parameter1 is cast to int and stored boxed in the object field for the message receiver.
		v.parameter = (int)parameter.parameter1;
	}

	public void UseSkillSlot1()
	{
		VirtualInputState v = m_controlledVirtualInput.GetInputStateProperty(InputStateType.UseSkillSlot1);
		v.btnState = ButtonState.Down;
	}

	public void UseSkillSlot2()
	{
		VirtualInputState v = m_controlledVirtualInput.GetInputStateProperty(InputStateType.UseSkillSlot2);
		v.btnState = ButtonState.Down;
	}

}
