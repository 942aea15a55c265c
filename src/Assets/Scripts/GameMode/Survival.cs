/*
 * Counts play time upward with no limit. It spawns the boss once after BossCreateTime has elapsed
 * and reactivates an item every 20 seconds. This class never calls GameEnd itself; on success, the
 * elapsed time is passed to StageClear.
 */
using UnityEngine;

public class Survival : GameMode
{
    private const float m_itemRespawnTime = 20.0f;
    private float m_itemRespawnDeltaTime;

    public override void Start()
    {
        base.Start();
        m_gameModeKind = GameModeKind.Survival;
    }

    public override void UpdateTime(float fDeltaTime)
    {
        m_playTime += fDeltaTime;

        m_playScene.UpdateTime(UpdateTime(), UpdateMilliSecond());
    }

    public override void FixedUpdate(float fDeltaTime)
    {
        // The comparison is the reverse of the countdown modes because time grows here.
        if (false == m_isBossCreate && m_bossCreateTime < m_playTime)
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
        if (GameEndType.Fail == type)
        {
            SoundManager.Instance.PlayMusic("bgm_stagefail");
            GameState.Instance.ChangeState(GamePlayState.PlayerDeadAction);
        }
        else if (GameEndType.Succece == type)
        {
            //クリア演出、最終的にはシーンをロードする
            m_playScene.StageClear(m_playTime);
        }
    }
}
