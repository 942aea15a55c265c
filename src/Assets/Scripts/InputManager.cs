/*
 * Forwards move and rotation joystick input to the player. On each move it also updates the
 * camera's target point to follow the player.
 */
using UnityEngine;

public class InputManager : MonoBehaviour 
{
    [SerializeField]
    Player m_player;

    [SerializeField]
    CameraScroll m_cameraScroll;

    [SerializeField]
    float m_cameraIntervals;

    public void InitPlayer()
    {
        // Needs an object named girl that has a Player component; otherwise this throws.
        m_player = GameObject.Find("girl").GetComponent<Player>();
    }

    public void UpdateMove(Vector3 v)
    {
        if (null == m_player)
        {
            return ;
        }

        m_player.UpdateJoystick(JoystickType.Move, v);

        UpdatePlayerCamera();
    }

    public void UpdateRotation(Vector3 v)
    {
        if (null == m_player)
        {
            return;
        }

        m_player.UpdateJoystick(JoystickType.Rotation, v);
    }

    public void ChangeStateMove(bool value)
    {
        if (null == m_player)
        {
            return;
        }

        m_player.UpdateUnitState(JoystickType.Move, value);
    }

    public void ChangeStateRotation(bool value)
    {
        if (null == m_player)
        {
            return;
        }

        m_player.UpdateUnitState(JoystickType.Rotation, value);
    }

    public void UpdatePlayerCamera()
    {
        // Assumes both m_player and m_cameraScroll are set.
        Vector3 vec = m_player.Position;

        vec.y = m_cameraScroll.TargetPosition.y;
        // Keeps the camera's height and places it m_cameraIntervals back along Z: player at (3, 0,
        // 10), camera height 15 and interval 8 give (3, 15, 2).
        vec.z -= m_cameraIntervals;

        m_cameraScroll.TargetPosition = vec;
    }
};
