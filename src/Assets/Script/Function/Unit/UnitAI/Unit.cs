/*
 * Base for controllable units. It requires UnitAnimation, Rigidbody and StateManager on the same
 * object, and holds the speed, class, last move and aim directions and state manager that
 * subclasses such as Player use.
 */
using UnityEngine;

[RequireComponent(typeof(UnitAnimation))]
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(StateManager))]

public class Unit : MonoBehaviour
{

    [SerializeField]
    protected float m_speed;
    
    [SerializeField]
    protected UnitClass m_class;

    [SerializeField]
    protected StateManager m_stateManager;

    protected NavMeshAgent m_navMeshAgent;      //自分に追従するキャラクターと接触したときに、障害物を避けるよう移動
    protected Vector3 m_moveDirection = new Vector3(); //移動方向
    protected Vector3 m_rotationDirection = new Vector3();//回転方向

    public Vector3 MoveDirection { get { return m_moveDirection; } }
    public Vector3 RotationDirection { get { return m_rotationDirection; } }

    /// <summary>
    /// Pauses or resumes the unit by saving or restoring its StateManager state.
    /// </summary>
    public void ChangeGameState(bool isPlay)
    {
        if(isPlay)
            GetComponent<StateManager>().SetGamePlay();
        else
            GetComponent<StateManager>().SetGameStop();
    }

    /// <summary>
    /// Empty by default; subclasses may override it.
    /// </summary>
    public virtual void SetChangeUnitAiType(AIType type)
    {
        
    }
}
