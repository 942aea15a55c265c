/*
 * Lets keyboard keys drive the on-screen joystick. On each frame of the Play state, the held keys
 * push a point away from the controller's original center, and that point is sent to the joystick
 * as a touch. When no offset remains, one touch-end is sent.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Serializable so that the key-to-direction list can be edited in the inspector.
/// </summary>
[Serializable]
public class KeyElement
{
    public KeyCode key;
    public MoveDirection direction;
}

public class KeyInput : MonoBehaviour 
{
    [SerializeField]
    private Transform m_controllerCenter;

    [SerializeField]
    private Joystick m_joystick;

    private bool m_isClick;

    private Vector3 m_originalControllerPosition = new Vector3();
    [SerializeField]
    private List<KeyElement> m_keyElement = new List<KeyElement>();

    private TouchResult m_touchResult = new TouchResult();

    void Awake()
    {
        // The center is recorded once, so moving the controller later does not change where key
        // input starts.
        m_originalControllerPosition = m_controllerCenter.position;
    }

    void Update()
    {
        if (GameState.Instance.CurrentState != GamePlayState.Play)
        {
            return ;
        }

        UpdateKeyState();
    }

    void UpdateKeyState()
    {
        // Each held key moves the point 50 units, so Right and Front together give the center plus
        // (50, 50), and opposite keys cancel out.
        Vector3 pos = m_originalControllerPosition;

        //シーン中で押されているボタンを調べる
        foreach (KeyElement element in m_keyElement)
        {
            if (false == Input.GetKey(element.key))
            {
                continue;
            }

            switch (element.direction)
            {
                case MoveDirection.Left:
                    pos.x -= 50.0f;
                    break;
                case MoveDirection.Right:
                    pos.x += 50.0f;
                    break;
                case MoveDirection.Front:      
                    pos.y += 50.0f;
                    break;
                case MoveDirection.Back:
                    pos.y -= 50.0f;
                    break;
            }
        }

        // A cancelled pair such as Left with Right also counts as released.
        if (pos == m_originalControllerPosition)
        {
            // m_isClick makes TouchEnd fire once per release instead of on every idle frame.
            if (true == m_isClick)
            {
                 m_joystick.TouchEnd(m_touchResult);
                 m_isClick = false;
            }
        }
        else
        {
            m_touchResult.m_currentPos = pos;
            // The begin and current positions are set equal, and TouchBegin is repeated on every
            // frame a key is held.
            m_touchResult.m_beginPos = pos;
            m_joystick.TouchBegin(m_touchResult);
            m_isClick = true;
        }
    }
};
