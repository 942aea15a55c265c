/*
 * Controls the player unit: it applies joystick movement and aiming, fires bullets with hand
 * effects, plays a cycle of emotion clips and handles being hit. A hit costs one life. If any
 * lives remain, the hit grants timed invincibility with a 1.5x speed boost and a short knockback.
 * At zero lives the player is marked dead and the play scene is told the stage failed, except in
 * tutorial difficulty, where lives refill. Animation states go through the inherited StateManager,
 * and game-wide effects go through the GamePlay assigned via PlayScene.
 */
using UnityEngine;
using Shared.Table;

public class Player : Unit
{
	
    [SerializeField]
    private Transform m_leftGunPoint;               //左手の弾の発射位置
    [SerializeField]
    private Transform m_rightGunPoint;              //右手の弾の発射位置
    [SerializeField]
	private ParticleElement m_leftEffect;           //左手エフェクト
    [SerializeField]
	private ParticleElement m_rightEffect;          //右手エフェクト
    [SerializeField]
    private Transform   m_leftGun;                  //左手の銃
    [SerializeField]
    private Transform   m_rightGun;                 //右手の銃
    //プレイヤーステート
    private PlayerState m_playerState;

    /// <summary>
    /// Starts at one, so the first hit outside the tutorial is fatal.
    /// </summary>
    private int m_life = 1;

    private GamePlay m_playScene;                   //メインクラス
    private PartsSystem m_partsSystem;              //アイテム選択クラス

    private UnitState m_unitState   = UnitState.Idle;   //プレイヤーの状態

    /// <summary>
    /// Seconds of invincibility after a hit, counted in FixedUpdate by m_UnbeatableDeltaTime.
    /// </summary>
    private float m_UnbeatableTime = 3.0f;          //無敵時間
    private float m_UnbeatableDeltaTime;            //無敵時間の時差分
    /// <summary>
    /// Knockback countdown; StrikeEvent resets it to 0.5 before each knockback.
    /// </summary>
    private float m_backStepTime = 0.5f;            //後方ノックバック時間
    /// <summary>
    /// Speed used by joystick movement; ChangeSpeed switches it between m_speed and 1.5 times
    /// m_speed.
    /// </summary>
    private float m_playerCurrentSpeed;             //現在のプレイヤーの速さ

    /// <summary>
    /// Position in the Greeting, Prepare, Emotion, Dance, Finish cycle used by SetEmotion.
    /// </summary>
    private int m_emotionIndex;                     //現在の感情モーションインデックス

    private bool m_isPlayerStrike;                  //プレイヤーが殴られているか？
    public Vector3 Position
    {
		
        get { return this.gameObject.transform.position; }
        set { this.gameObject.transform.position = value; }
    }

	//プレイヤーが向いている方向
    public Vector3 Forward
    {
        get { return gameObject.transform.forward; }
        set { gameObject.transform.forward = value; }

    }

    //左手の弾の発射位置を取得
    public Vector3 LeftGunPoint
    {
		get { return m_leftGunPoint.position; }
    }

    //右手の弾の発射位置を取得
    public Vector3 RightGunPoint
    {
		get { return m_rightGunPoint.position; }
    }

    public GamePlay PlayScene
    {
        set 
        {
            m_playScene = value;
        }
    }

    public Vector3 LeftGunPos
    {
        get
        {
            return m_leftGun.position;
        }
    }

    public Vector3 RightGunPos
    {
        get
        {
            return m_rightGun.position;
        }
    }

    public int Life
    {
        get { return m_life; }
        set { m_life = value; }
    }

    void Start()
    {
        m_navMeshAgent  = this.gameObject.GetComponent<NavMeshAgent>();
        m_partsSystem   = GetComponent<PartsSystem>();


        m_stateManager.MoveState = UnitMoveState.Move;

		// Rotation is set by hand from the joystick, so the agent is kept from turning the
		// character.
		if(null != m_navMeshAgent)
			m_navMeshAgent.updateRotation = false;

        m_playerCurrentSpeed = m_speed;
    }


    //プレイヤーの状態修正
    private void FixedUpdate()
    {
        // An emotion clip ends by returning to Idle once the legacy animation stops playing.
        if (m_unitState == UnitState.Emotion)
        {
            if (!animation.isPlaying)
            {

                UnitStateChange(UnitState.Idle);
                
            }
        }

        //無敵時間
        if (m_playerState == PlayerState.Unbeatable)
        {
            m_UnbeatableDeltaTime += Time.deltaTime;

            if (m_UnbeatableTime < m_UnbeatableDeltaTime)
            {
                EndUnbeatableEvent();
            }
        }

    }

    void Update()
    {
        //殴られている場合
        if (m_isPlayerStrike)
        {
            // Moves back 0.2 units per frame against the facing while m_backStepTime stays at or
            // above zero, and updates the camera each frame to follow.
            this.gameObject.transform.position += this.gameObject.transform.forward * -0.2f;            //後退
            m_playScene.UpdatePlayerCamera();                                                           //カメラ修正

            m_backStepTime -= Time.deltaTime;
            if (0.0f > m_backStepTime)
            {
                m_isPlayerStrike = false;
            }
        }
    }

	//キー操作、ジョイスティック操作
    public void UpdateJoystick(JoystickType type, Vector3 v)
    {
		//もし、移動状態じゃないなら、なにもしない。
        if (m_stateManager.MoveState != UnitMoveState.Move) return;

        // Movement and aiming are ignored while knockback runs.
        if (m_isPlayerStrike) return;

        switch (type)
        {
            case JoystickType.Move:
                Vector3 temp = v;
                // The stick's vertical axis becomes world z and height is dropped. Normalising
                // makes speed independent of how far the stick is pushed; for example, (0.3, 0.4,
                // 0) becomes (0.6, 0, 0.8).
                temp.z = v.y;   //本来ほしい値をセット
                temp.y = 0;     //垂直方向の数値はいらないので０を代入
                temp.Normalize();
                m_moveDirection = temp;
                this.gameObject.transform.position += temp * Time.deltaTime * m_playerCurrentSpeed;

                //攻撃状態ではない場合、攻撃方向に顔が向くようにする
                if (!m_stateManager.IsStateAttack())
                    UpdateJoystick(JoystickType.Rotation, v);

                break;
            case JoystickType.Rotation:
                Vector3 temp_rotation = v;
                temp_rotation.z = v.y;  //本来ほしい値をセット
                temp_rotation.y = 0;    //垂直方向の数値はいらないので０を代入
                temp_rotation.Normalize();
                m_rotationDirection = temp_rotation;
                this.gameObject.transform.forward = temp_rotation;
                break;
        }

        m_stateManager.UpdateAnimationState();
    }


    public void UpdateUnitState(JoystickType type, bool isState)
    {
        switch (type)
        {
            case JoystickType.Move:
                m_stateManager.UpdateMoveState(isState);
                break;

            case JoystickType.Rotation:
                m_stateManager.UpdateRotationState(isState);
                // Releasing the aim stops both hand effects.
                if(!isState) AttackCancel();    //重なっているエイムを抜けたら攻撃をやめさせる

                break;
        }
    }

	public void AttachItem(string itemName)
	{
        ItemProperty ip = Table<ItemProperty>.GetProperty( itemName );
		// Passes the item's type as text, plus its name, to PartsSystem.
		m_partsSystem.AttachItem(ip.Type.ToString() , ip.Name);
	}

	public void Attack(HandType type)
	{
		//弾を作る
		m_playScene.CreateBullet(type);
		//メディアマネージャー
		SoundManager.Instance.PlaySound("attack");
			//攻撃
		if (type == HandType.Left)
		{
			m_leftEffect.Enable(true);
			
		}
		else if (type == HandType.Right)
		{
			m_rightEffect.Enable(true);
		}
	}

	//攻撃を停止
	private void AttackCancel()
	{
		m_rightEffect.Enable(false);
		m_leftEffect.Enable(false);
	}


	public void MoveSound()
	{
		SoundManager.Instance.PlaySound("pc_walk");
	}

    public void SetEmotion()
    {
        if(m_unitState != UnitState.Emotion)
            UnitStateChange(UnitState.Emotion);
        
        // Each call plays a random clip of the next kind; the fifth call plays Finish and wraps
        // the index back to 0.
        switch(m_emotionIndex)
        {
            case 0:
                animation.Play(UnitEmotion.Instance.EmotionName(EmotionKind.Greeting));
                m_emotionIndex++;
                break;
            case 1:
                animation.Play(UnitEmotion.Instance.EmotionName(EmotionKind.Prepare));
                m_emotionIndex++;
                break;
            case 2:
                animation.Play(UnitEmotion.Instance.EmotionName(EmotionKind.Emotion));
                m_emotionIndex++;
                break;
            case 3:
                animation.Play(UnitEmotion.Instance.EmotionName(EmotionKind.Dance));
                m_emotionIndex++;
                break;
            case 4:
                animation.Play(UnitEmotion.Instance.EmotionName(EmotionKind.Finish));
                m_emotionIndex  = 0;
                break;
        }
    }

    public void RotationCharacter(float fLength)
    {
        Vector3 temp =  Vector3.zero;
        temp.y += fLength;
        // Turns about the y axis by fLength degrees.
        gameObject.transform.Rotate(temp);
    }

    private void SetChangeUnitState(UnitState type)
    {
        if (m_unitState == type)
        {
            return;
        }

        UnitStateChange(type);
    }

    public void PlayerStrike()
    {

        // Hits count only during Play and not while invincible.
        if (GameState.Instance.CurrentState != GamePlayState.Play)
            return;

        if (PlayerState.Unbeatable == m_playerState)
            return;
        
        // Vibrates only when the stored "Vibration" setting is 1.
        if (1 == PlayerPrefs.GetInt("Vibration"))
		{
		   Handheld.Vibrate();
		}

        m_life--;
        if (0 < m_life)
        {
            StrikeEvent();
        }
        else
        {
			// In tutorial difficulty, a fatal hit refills life to 5 and is treated as an ordinary
			// hit.
			if(m_playScene.SelectGameDifficult == GameDifficult.Tutorial)
			{
				m_life = 5;
				StrikeEvent();
				return;
			}
	        m_playScene.CheckPlayerLife();
            UnitStateChange(UnitState.Dead);
            // Stopping the move state makes UpdateJoystick ignore further input after death.
            m_stateManager.MoveState = UnitMoveState.Stop;
            SoundManager.Instance.PlaySound("pc_dead");
            m_playScene.StageFail();
        }


    }

	//プレイヤースピードを返す
    private float GetPlayerSpeed()
    {
        // Returns 1.5 times m_speed while the Shoes pickup is active or the player is invincible,
        // otherwise m_speed.
        if (m_playScene.PickUpState == ItemKind.Shoes  || m_playerState == PlayerState.Unbeatable)
        {
            return (m_speed * 1.5f);
        }

        return m_speed;
    }

    //ユニットステートを変更。モーションを変更する
    private void UnitStateChange(UnitState value)
    {
        m_unitState = value;
        m_stateManager.ChangeState(value);

    }

    //移動状態を変更
    public void SetMoveState(UnitMoveState state)
    {
        if (state == m_stateManager.MoveState)
            return;
        m_stateManager.MoveState = state;
    }

    //殴られたときの処理
    private void StrikeEvent()
    {
		m_playScene.UnableItemEffect();
        // m_UnbeatableDeltaTime is reset below, which restarts the 3 second window for each hit.
        m_playerState = PlayerState.Unbeatable;
        m_playScene.SetPlayerUnbeatable(true);

		//プレイヤーのスピードをプドンに変更
        ChangeSpeed(true);
        m_UnbeatableDeltaTime = 0.0f;
	
		//プレイヤーがノックバックしている時間
        m_backStepTime = 0.5f;
        m_isPlayerStrike = true;
		
		
        m_playScene.CheckPlayerLife();
    }

    private void EndUnbeatableEvent()
    {
        // Must clear Unbeatable before ChangeSpeed(false), because that call keeps the boosted
        // speed while the state is still Unbeatable.
        m_playerState = PlayerState.None;
        m_playScene.SetPlayerUnbeatable(false);
        ChangeSpeed(false);
    }


	/// <summary>
	/// プレイヤースピードを変更
	/// </summary>
	/// <param name="speedUp">true = up , false = down</param>
    public void ChangeSpeed(bool speedUp)
    {
        if (speedUp)
        {
            m_playerCurrentSpeed = m_speed * 1.5f;
        }
        else
        {
            // While invincible the boost stays, so slowing down waits until EndUnbeatableEvent.
            if (m_playerState == PlayerState.Unbeatable)
                return;
            m_playerCurrentSpeed = m_speed;
        }
    }

	//プレイヤー無敵状態解除
    public void UnableUnbeatable()
    {
        if (m_playerState == PlayerState.Unbeatable)
            EndUnbeatableEvent();
    }

}
