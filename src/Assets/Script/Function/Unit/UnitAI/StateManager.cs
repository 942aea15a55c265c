/*
 * Holds a unit's current UnitState and movement flag, and forwards state changes to the sibling
 * UnitAnimation. Move and aim inputs each toggle one axis of a two-by-two table (Idle, Walk,
 * StandAttack, WalkAttack), so the two sticks combine into one state. SetGameStop and SetGamePlay
 * save and restore the state around a pause.
 */
using UnityEngine;

[AddComponentMenu("")]

public class StateManager : MonoBehaviour
{

    //キャラクターの状態を持つ
    UnitState   m_saveState;

    private UnitState m_unitState = UnitState.Idle;

    /// <summary>
    /// Player only accepts joystick input while this is Move.
    /// </summary>
    private UnitMoveState m_moveState;


    

    private UnitAnimation m_unitAniManager;


    //プロパティー
    public UnitState UnitState
    {
        get { return m_unitState; }
    }

    public UnitMoveState MoveState
    {
        get
        {
            return m_moveState;
        }
        set
        {
            m_moveState = value;
        }
    }

    void Start()
    {
        if (null == m_unitAniManager)
        {
            m_unitAniManager = GetComponent<UnitAnimation>();
        }
    }

    private void SetUnitAniManager()
    {
        if (null == m_unitAniManager)
        {
            m_unitAniManager = GetComponent<UnitAnimation>();
        }
    }
    

    //ステータスをセットする
    public void ChangeState(UnitState state)
    {


        // Repeating the current state does nothing, so callers may send it every frame.
        if(m_unitState == state)
            return;

        // Looks up UnitAnimation here as well as in Start, since this may run before Start has.
        if (null == m_unitAniManager)
        {
            m_unitAniManager = GetComponent<UnitAnimation>();
        }
        
        m_unitState = state;
        
        
        // Emotion is left out because Pet and Player play the emotion clip themselves.
        if (m_unitState != UnitState.Emotion)
            m_unitAniManager.UpdateAnimationState(m_unitState);
    }



    public bool IsStateAttack()
    {
		if(m_unitState != UnitState.StandAttack && m_unitState != UnitState.WalkAttack)
		{
			return false;
		}
		return true;
    }


    public void UpdateAnimationState()
    {
        // Relies on m_unitAniManager having been found by Start or ChangeState.
        m_unitAniManager.UpdateAnimationState(m_unitState);
    }
    
    
    public void UpdateMoveState(bool isState)
    {
        if (isState)
        {
            // Move on turns Idle into Walk and StandAttack into WalkAttack, and move off reverses
            // them. Other states, such as Dead or Emotion, are left as they are.
            switch (m_unitState)
            {
                case UnitState.Idle:
                    m_unitState = UnitState.Walk;
                    break;
                case UnitState.StandAttack:
                    m_unitState = UnitState.WalkAttack;
                    break;
            }
        }
        else
        {
            switch (m_unitState)
            {
                case UnitState.Walk:
                    m_unitState = UnitState.Idle;
                    break;
                case UnitState.WalkAttack:
                    m_unitState = UnitState.StandAttack;
                    break;
            }
        }

        if (null != m_unitAniManager)
        {
            m_unitAniManager.UpdateAnimationState(m_unitState);
        }
    }

    public void UpdateRotationState(bool isState)
    {
        if (isState)
        {
            // Aim on turns Idle into StandAttack and Walk into WalkAttack, and aim off reverses
            // them.
            switch (m_unitState)
            {
                case UnitState.Idle:
                    m_unitState = UnitState.StandAttack;
                    break;
                case UnitState.Walk:
                    m_unitState = UnitState.WalkAttack;
                    break;
            }
        }
        else
        {
            switch (m_unitState)
            {
                case UnitState.StandAttack:
                    m_unitState = UnitState.Idle;
                    break;
                case UnitState.WalkAttack:
                    m_unitState = UnitState.Walk;
                    break;
            }
        }
        
        if (null != m_unitAniManager)
        {
            m_unitAniManager.UpdateAnimationState(m_unitState);
        }
    }

    public void CheckAnimation()
    {
        if(UnitState.WalkAttack != m_unitState)
            return;

        if (null != m_unitAniManager)
        {
            m_unitAniManager.CheckDualStickAnimation(m_unitState);
        }
    }

    public void SetGameStop()
    {
		// Stop and play calls must pair, because a second stop would save Idle over the stored
		// state. Neither call updates the animation.
		m_saveState = m_unitState;
        m_unitState = UnitState.Idle;
    }

    public void SetGamePlay()
    {
		m_unitState = m_saveState;
    }
}
