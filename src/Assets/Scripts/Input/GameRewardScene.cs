/*
 * Plays the reward screen after a stage. Start shows the coin total minus this stage's reward,
 * slows time to 0.7 and enters RewardEventOpening. After one second Update opens the box with
 * sound and particles and moves to RewardEventEnding. From then on it adds one coin every 0.05 s
 * until the reward is used up. Once the count-up is done and at least 2 s have passed in that
 * state, it restores time and loads GameMenu after Tutorial or GameModeSelect otherwise.
 */
using UnityEngine;

public class GameRewardScene : Scene
{
	#region variables
	private const float 	m_firstEventTime = 1.0f;	
	
	[SerializeField]
	private GameObject	m_box;
	[SerializeField]
	private ParticleElement	m_effect;

	[SerializeField]
	private TextMesh		m_coinText;
	
	private float		m_coinDeltaTime;
	private float 	m_deltaTime;
	private bool		m_isRewardSuccess;
	
	private int		m_dummyCoin;
	private int		m_coin;
	#endregion
	
	//Init
	public override void Awake()
	{
		base.Awake();
		
		m_main.CurrentScene = this;
	}
	
	//Properties
	
	//Functions
	private void Start()
	{
		GameState.Instance.ChangeState(GamePlayState.RewardEventOpening);
		SoundManager.Instance.PlayMusic("bgm_reward");
		DrawRewardBeforeCoin();
		Time.timeScale = 0.7f;
	}
	
	private void Update()
	{
		if(GameState.Instance.CurrentState == GamePlayState.RewardEventOpening)
		{
			m_deltaTime += Time.deltaTime;
			if(m_firstEventTime > m_deltaTime)
				return;
			
			m_deltaTime = 0;
			GameState.Instance.ChangeState(GamePlayState.RewardEventEnding);

			SetEffectEvent();
		}
		else if(GameState.Instance.CurrentState == GamePlayState.RewardEventEnding)
		{
			m_deltaTime += Time.deltaTime;
			
			// The counting starts only once more than one second has passed in the ending state.
			// When m_coin reaches 0, the completion flag is set for the exit check below.
			if(false == m_isRewardSuccess && m_deltaTime > m_firstEventTime)
			{
				m_coinDeltaTime += Time.deltaTime;	
				if(m_coinDeltaTime > 0.05f)
				{
					if(0 < m_coin)
					{
						RewardCoin();
						m_coinDeltaTime = 0f;
					}
					else
					{
						m_isRewardSuccess = true;
						m_coinDeltaTime = 0f;
					}
				}
			}
			else if(m_isRewardSuccess && m_deltaTime > 2.0f)
			{
				SetEventEnd();
			}
		}
	}
	
	private void SetEffectEvent()
	{
		SoundManager.Instance.PlaySound("openbox");
		m_box.animation.Play("Take 001");
		m_effect.Enable(true);
	}
	
	private void SetEventEnd()
	{
		Time.timeScale = 1;
		if(m_isRewardSuccess)
		{
			if(m_main.PlayMode == GamePlayMode.Tutorial)
			{
				m_main.SetChangeScene("GameMenu");
				return;
			}
			
			m_main.SetChangeScene("GameModeSelect");
		}

	}
	
	private void UpdateCoin()
	{
		m_coinText.text = m_dummyCoin.ToString();
	}
	
	private void DrawRewardBeforeCoin()
	{
		m_coin = GlobalFunction.Instance.RewardCoinCnt;
		// UserCoin already includes the reward, so the count starts from the old total: 50 coins
		// with a reward of 6 shows 44 and then counts up to 50 in 6 steps.
		m_dummyCoin = m_main.UserCoin - m_coin;
		
		m_coinText.text = m_dummyCoin.ToString();
	}
	
	private void RewardCoin()
	{
		m_dummyCoin++;
		m_coin--;
		SoundManager.Instance.PlaySound("pickup_gold");
		UpdateCoin();
	}
}
