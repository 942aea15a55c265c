/*
 * Turns configured joystick axes and buttons into SendMessage calls on target components each
 * frame, on non-mobile platforms only. Axis rows send every frame without condition, while key
 * rows send only when Unity reports the button down, released or held.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

/// <summary>
/// One inspector binding: the receiving component and a method name for each button phase; "None"
/// or empty names fall back to generated ones.
/// </summary>
[Serializable]
public class JoyStickCallback
{
    public JoyStickCode m_modifier;
    public JoyStickCode m_keyCode;
	public JoyStickAxis m_axis;
    public Component m_target;
    public string m_downFuncName;
    public string m_upFuncName;
    public string m_pressedFuncName;
    
    [HideInInspector] public ButtonState m_btnState;    
}

public class JoyStickDevice : InputDevice
{
    public List<JoyStickCallback> m_acceptableAxis = new List<JoyStickCallback>();
    public List<JoyStickCallback> m_acceptableKey = new List<JoyStickCallback>();
    
	public JoyStickDevice() : base( InputDeviceType.Joystick )
	{
	}
	
	public void Start()
	{
		if (Application.platform == RuntimePlatform.Android || 
            Application.platform == RuntimePlatform.IPhonePlayer)
			enabled = false;
	}
	
    public void Update()
    {
		 
		foreach (JoyStickCallback btn in m_acceptableAxis)
		{
			string message = btn.m_pressedFuncName;
			
			// An axis with no method name sends the axis enum's name, every frame whether or not
			// it moved.
			if ("None" == message || 0 == message.Length)
				message = btn.m_axis.ToString();
			
			btn.m_target.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		}
		
        foreach (JoyStickCallback btn in m_acceptableKey)
        {
            JoyStickCode joyCode = btn.m_keyCode;
			// JoyStickCode values are cast to KeyCode, so each value reads the Unity key with the
			// same number.
			bool downState = Input.GetKeyDown((KeyCode)joyCode);
			bool upState = Input.GetKeyUp((KeyCode)joyCode);
			bool pressedState = Input.GetKey((KeyCode)joyCode);
			
            if (!downState && !upState && !pressedState)
                continue;
            
            string message = "None";
                
            // Release wins over press in the same frame, and a press wins over held.
            if (upState)
            {
                btn.m_btnState = ButtonState.Up;
                message = btn.m_upFuncName;
            }
            else if (downState)
            {
                btn.m_btnState = ButtonState.Down;
                message = btn.m_downFuncName;
            }
            else if(pressedState)
            {
                btn.m_btnState = ButtonState.Pressed;
                message = btn.m_pressedFuncName;
            }
			
            // The fallback joins the code and phase names, e.g. a released button sends its code
            // name followed by "Up".
            if ("None" == message || 0 == message.Length)
                message = joyCode.ToString() + btn.m_btnState.ToString();
			
            btn.m_target.SendMessage(message, SendMessageOptions.DontRequireReceiver);
        }
    }
}
