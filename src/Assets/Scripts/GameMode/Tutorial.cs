/*
 * Runs a countdown round like the basic mode, but reactivates items every 20 seconds and uses a
 * three-step difficulty curve with no Expert stage. Reaching zero ends the round as a success.
 * Failure plays the fail music and switches to the player-dead state.
 */
using UnityEngine;

public class Tutorial : GameMode
{
    const float m_itemRespawnTime = 20.0f;
    private GameDifficult m_difficult;
    private float m_itemRespawnDeltaTime;

    public override void Start()
    {
        base.Start();
        m_gameModeKind = GameModeKind.Basic;

    }

    public override void UpdateTime(float fDeltaTime)
    {
        m_playTime -= fDeltaTime;
        if (0.0f > m_playTime)
        {
            m_playTime = 0.0f;
        }

        m_playScene.UpdateTime(UpdateTime(), UpdateMilliSecond());

        if (0.0f >= m_playTime)
        {
            GameEnd(GameEndType.Succece);
        }
    }

    public override void FixedUpdate(float fDeltaTime)
    {
        CheckGameDifficult();
        // Spawns the boss once, when remaining time falls below BossCreateTime.
        if (false == m_isBossCreate && m_bossCreateTime > m_playTime)
        {
            m_playScene.CreateBoss();
            m_isBossCreate = true;
        }

        m_itemRespawnDeltaTime += fDeltaTime;
        if (m_itemRespawnTime < m_itemRespawnDeltaTime)
        {
            m_playScene.ActiveItem();
            m_itemRespawnDeltaTime = 0.0f;
        }
    }

    public override void GameEnd(GameEndType type)
    {
        if (GameEndType.Succece == type)
        {
            //クリア演出、最終的にはシーンをロードする
            m_playScene.StageClear(0.0f);
        }
        else if (GameEndType.Fail == type)
        {
            SoundManager.Instance.PlayMusic("bgm_stagefail");
            GameState.Instance.ChangeState(GamePlayState.PlayerDeadAction);
        }
    }

    private void CheckGameDifficult()
    {
        GameDifficult difficult = GameDifficult.Easy;
        
        // Under 20 seconds left is Hard, under 40 is Normal, and anything else is Easy; for
        // example, 30 seconds left gives Normal.
        if (m_itemRespawnTime > m_playTime)
        {
            difficult = GameDifficult.Hard;
        }
        else if (40.0f > m_playTime)                    
        {
            difficult = GameDifficult.Normal;
        }
      
        // The scene is told only when the level changes.
        if (m_difficult != difficult)
        {
            m_difficult = difficult;
            m_playScene.SetGameDifficult(difficult);
        }
    }
}
