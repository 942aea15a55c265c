/*
 * Lazily created single instance that holds the current game play state and the state before it.
 */
using UnityEngine;

public class GameState
{
    private GameState() { }
    private static GameState m_uniqueInstance = null;
    public static GameState Instance
    {
        get
        {
            if (m_uniqueInstance == null)
            {
                m_uniqueInstance = new GameState();
            }
            return m_uniqueInstance;
        }
    }

    private GamePlayState m_oldState;
    private GamePlayState m_currentState;

    public GamePlayState CurrentState
    {
        get
        {
            return m_currentState;
        }
    }

    public GamePlayState OldState
    {
        get
        {
            return m_oldState;
        }
    }

    public void ChangeState(GamePlayState state)
    {
        // Re-entering the current state is ignored, so OldState keeps the last different state
        // instead of becoming a copy of the current one.
        if (m_currentState == state)
        {
            return ;
        }

        m_oldState = m_currentState;
        m_currentState = state;
        return ;
    }
}
