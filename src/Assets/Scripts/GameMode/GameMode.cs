/*
 * Base for the game modes. It holds the play scene, the clock, the boss flag and boss time, and
 * the mode kind. Subclasses decide whether the clock counts up or down, when the boss and items
 * appear, and how a round ends. They use the two protected helpers to format the clock for the
 * scene.
 */
using UnityEngine;

public abstract class GameMode
{
    protected GamePlay m_playScene;
    public GamePlay PlayScene
    {
        set { m_playScene = value; }
        get { return m_playScene; }
    }

    protected float m_playTime;
    protected float m_deltaTime;
    protected bool m_isBossCreate;
    protected float m_bossCreateTime;
    public float BossCreateTime
    {
        set { m_bossCreateTime = value; }
    }

    protected GameModeKind m_gameModeKind;

    public float GamePlayTime
    {
        get { return m_playTime;}
        set
        {
            m_playTime = value;
            // PlayScene must be set first, because the new time is pushed straight to the scene.
            m_playScene.UpdateTime(UpdateTime(), GlobalFunction.Instance.UpdateMilliSecond(m_playTime));
        }
    }
    public virtual void Start()
    {
        // Resets the clock and the boss flag; subclasses set their kind after calling this.
        m_playTime = 0.0f;
        m_isBossCreate = false;
        SoundManager.Instance.PlayMusic("bgm_map");
    }

    public GameModeKind Kind
    {
        get { return m_gameModeKind; }
    }

    public abstract void UpdateTime(float fDeltaTime);

    public abstract void FixedUpdate(float fDeltaTime);

    public abstract void GameEnd(GameEndType type);

    protected string UpdateTime()
    {
        return GlobalFunction.Instance.UpdateSecond(m_playTime);
    }

    protected string UpdateMilliSecond()
    {
        return GlobalFunction.Instance.UpdateMilliSecond(m_playTime);
    }
}
