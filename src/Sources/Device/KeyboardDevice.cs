/*
 * Dispatches keyboard input each frame on non-mobile platforms, both as SendMessage calls for
 * configured bindings and as key shortcuts for on-screen Button touchables. Bindings follow the
 * release, press, held priority with a generated fallback name; buttons fire through DoAction on
 * their configured press or release.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

/// <summary>
/// Inspector binding of one key to a target component and a method name per phase.
/// </summary>
[Serializable]
public class KeyCallback
{
    public KeyCode m_modifier;
    public KeyCode m_keyCode;
    public Component m_target;
    public string m_downFuncName;
    public string m_upFuncName;
    public string m_pressedFuncName;
    
    [HideInInspector] public ButtonState m_btnState;    
}

public class KeyboardDevice : InputDevice
{
    public List<KeyCallback> m_acceptableKey = new List<KeyCallback>();

    public KeyboardDevice() : base( InputDeviceType.Keyboard )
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
        ProcessKeyEvent();
        ProcessTouchableEvent();
    }

    private void ProcessKeyEvent()
    {
        foreach (KeyCallback btn in m_acceptableKey)
        {
            KeyCode keyCode = btn.m_keyCode;
            bool downState = Input.GetKeyDown(keyCode);
            bool upState = Input.GetKeyUp(keyCode);
            bool pressedState = Input.GetKey(keyCode);

            if (!downState && !upState && !pressedState)
                continue;

            string message = "None";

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
            else if (pressedState)
            {
                btn.m_btnState = ButtonState.Pressed;
                message = btn.m_pressedFuncName;
            }

            // Unnamed phases fall back to the key name plus the phase, e.g. Space released sends
            // "SpaceUp".
            if ("None" == message || 0 == message.Length)
                message = keyCode.ToString() + btn.m_btnState.ToString();

            btn.m_target.SendMessage(message, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void ProcessTouchableEvent()
    {
        // Walks the shared static touchable list, acting only on its Button entries.
        foreach (Touchable touchable in Touchable.s_touchableList)
        {
            Button btn = touchable as Button;
            if (null == btn)
                continue;

            KeyCode keyCode = btn.KeyCode;
            KeyCode modifier = btn.Modifier;

            // A button with a modifier fires only while the modifier is held, and never on its
            // bare key, because the continue skips the checks below.
            if (modifier != KeyCode.None)
            {
                if (ReactionType.ButtonDown == btn.ReactionType && Input.GetKeyDown(keyCode) && Input.GetKey(modifier))
                {
                    btn.DoAction(btn.Parameter);
                    // Returning ends the scan at the first button that fires, so at most one
                    // button acts per frame and list order decides which.
                    return;
                }
                else if (ReactionType.ButtonUp == btn.ReactionType && Input.GetKeyUp(keyCode) && Input.GetKey(modifier))
                {
                    btn.DoAction(btn.Parameter);
                    return;
                }

                continue;
            }

            if (ReactionType.ButtonDown == btn.ReactionType && Input.GetKeyDown(keyCode))
            {
                btn.DoAction(btn.Parameter);
                return;
            }

            if (ReactionType.ButtonUp == btn.ReactionType && Input.GetKeyUp(keyCode))
            {
                btn.DoAction(btn.Parameter);
                return;
            }
        }
    }
}
