/*
 * Drives the end of a stage from the global game state on each physics step. While the player is
 * dying, it waits m_failTime seconds, switches to Fail and broadcasts a "MissionFail" message.
 * When the mission succeeds, it shows the success UI once, waits m_successTime seconds, switches
 * to Ending and asks the play scene to open the reward scene. m_playScene must be assigned through
 * PlayScene before a success reaches the reward step.
 */
using UnityEngine;

public class StageEvent : MonoBehaviour
{
	//サクセスシーン遷移時間
    private const float m_successTime = 6.0f;
    /// <summary>
    /// Seconds between the start of the death action and the Fail state, counted by m_failDeltaTime
    /// in FixedUpdate.
    /// </summary>
    private const float m_failTime = 1.5f;
    //ゲームクリア、メインモード
    //ゲームオーバー、サバイバルモード
    [SerializeField]
    private GamePlayMode m_gameMode = GamePlayMode.Basic;

    private GamePlay m_playScene;
    //サクセスシーン繊維時間
    private float m_failDeltaTime;
    private float m_successDeltaTime;
    //成功イベント
    private SuccessEvent m_successEventState = SuccessEvent.Ready;
#region property

	//ゲームモード
    public GamePlayMode GameMode
    {
        get { return m_gameMode; }
        set { m_gameMode = value; }
    }

    public GamePlay PlayScene
    {
        set { m_playScene = value; }
    }
#endregion


	//ゲーム性条
    private void FixedUpdate()
    {
        //成功、失敗状態によって、状態を遷移

        switch(GameState.Instance.CurrentState)
        {
            case GamePlayState.PlayerDeadAction:
                {
                    // Inside FixedUpdate, Time.deltaTime gives the fixed step, so at 0.02 s per
                    // step the fail fires after about 76 steps.
                    m_failDeltaTime += Time.deltaTime;
                    if (m_failTime < m_failDeltaTime)
                    {
                        // Leaving PlayerDeadAction stops this case from matching again, so the
                        // fail message is sent once.
                        GameState.Instance.ChangeState(GamePlayState.Fail);
                        MissionFailEvent();
                    }
                }
                break;
            case GamePlayState.MissionSuccess:
                switch (m_successEventState)
                {
                    case SuccessEvent.Ready:
                        StageClear();
                        m_successEventState = SuccessEvent.Reward;
                        break;
                    case SuccessEvent.Reward:
                        m_successDeltaTime += Time.deltaTime;

                        if (m_successTime < m_successDeltaTime)
                        {
                            // Leaving MissionSuccess ends this branch, so RewardEvent runs only
                            // once.
                            GameState.Instance.ChangeState(GamePlayState.Ending);
                            RewardEvent();
                        }
                        break;
                }
                break;
        }
    }

	//ゲームステージクリア
    public void StageClear()
    {
        // Only the three listed modes react; any other mode shows nothing.
        switch (m_gameMode)
        {
            case GamePlayMode.Tutorial:
            case GamePlayMode.Basic:
            case GamePlayMode.Survival:
				DrawSucceceUI();
                break;

        }
    }

    private void RewardEvent()
    {
        GoToRewardScene();
    }

    public void MissionFail()
    {

        switch (m_gameMode)
        {
            case GamePlayMode.Tutorial:
            case GamePlayMode.Basic:
            case GamePlayMode.Survival:
                MissionFailEvent();
                break;
        }

    }

    private void MissionFailEffect()
    {
        //プレイヤー死亡エフェクト生成
        m_playScene.DrawFailEffect();
    }

    private void MissionFailEvent()
    {
        MessageBox.Instance.Send("MissionFail", this.gameObject);
    }

	//成功UIを生成
	private void DrawSucceceUI()
	{
		ResourceManager.Instance.CreateUI("success");
	}


    private void GoToRewardScene()
    {
        m_playScene.GoToRewardScene();
    }
}
