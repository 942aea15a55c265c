/*
 * Runs one zombie's life on the field: activation, a timed spawn, navigation through NaviAI,
 * bullet hits and a timed death. StartUnit reads the monster table by name, sets scale and
 * navigation, and enters Spawn with the collider off. FixedUpdate waits m_creationTime before
 * UnitSpawn enables movement and picks an AI type. Bullets arriving through OnTriggerEnter
 * subtract the scene's bullet power; a surviving non-boss spends one physics tick in Strike, and
 * at zero HP the Dead state lasts m_deadAnimationTime before the scene is told and the object is
 * deactivated. While the game is failing, a zombie close to its target attacks once.
 */
using UnityEngine;
using Shared.Table;

/// <summary>
/// 좀비들의 공통로직
/// </summary>
[RequireComponent( typeof( UnityEngine.NavMeshAgent ) )]
[RequireComponent( typeof( NaviAI ) )]
[AddComponentMenu( "" )]
public class Zombie : Unit
{
	private const float			m_strikeTime	= 0.03f;
	/// <summary>
	/// Seconds spent in Spawn; UnitSpawn runs on the first tick where the accumulated time exceeds
	/// it.
	/// </summary>
	private const float			m_creationTime	= 2.3f;

	[SerializeField]
	private int					m_hp			= 0;
	[SerializeField]
	private UnitKind			m_unitKind;
	[SerializeField]
	private Transform			m_strikeEffectTransform	= null;
	[SerializeField]
	private GamePlay			m_gameScene				= null;
	[SerializeField]
	private float				m_deadAnimationTime		= 0.0f;
	[SerializeField]
	private NaviAI				m_naviAI				= null;
	[SerializeField]
	private ParticleManager		m_particleManager		= null;
	[SerializeField]
	private UnitState			m_unitState				= UnitState.Idle;
	[SerializeField]
	private float				m_deadDeltaTime			= 0.0f;
	[SerializeField]
	private ParticleElement		m_passiveEffect			= null;

	private AIType				m_AIType;
	private float				m_creationDeltaTime		= 0.0f;
	private int					m_unitIndex				= 0;
	private int					m_baseHp				= 0;
	private bool				m_unitInitialize		= false;
	/// <summary>
	/// Cleared after the game-over attack so that it happens once per activation; ActiveUnit sets
	/// it again.
	/// </summary>
	private bool				m_isPlay				= true;

	private CapsuleCollider		m_colliderBox			= null;


	public GamePlay GameScene
	{
		get{ return m_gameScene; }
		set{ m_gameScene = value; }
	}

	public UnitKind UnitKind
	{
		get{ return m_unitKind; }
	}

	/// <summary>
	/// Needs objects named "girl" and "ParticleManager" in the scene. If the name has no table row,
	/// it returns after setting the target, leaving m_unitInitialize false so FixedUpdate stays
	/// idle.
	/// </summary>
	public void StartUnit( string name )
	{
		if( null != m_passiveEffect ) { EnablePassiveEffect( false ); }

		m_naviAI.EnemyTransform					= GameObject.Find( "girl" ).transform;
		MonsterProperty		monsterProperty		= Table<MonsterProperty>.GetProperty( name );
		if( null == monsterProperty ) { return; }

		m_unitIndex								= monsterProperty.ID;
		m_baseHp								= monsterProperty.HP;
		m_colliderBox							= this.gameObject.GetComponent<CapsuleCollider>();
		m_particleManager						= GameObject.Find( "ParticleManager" ).GetComponent<ParticleManager>();
		m_unitInitialize						= true;

		// SetUnitInfo must run first, because it fills m_AIType, which ActiveUnit passes to
		// InitUnitAiType.
		SetUnitInfo();
		ActiveUnit();
	}

	public void Enable( bool isValue )
	{
		if( isValue )
		{
			// Showing the object clears the initialised flag, so FixedUpdate stays idle until
			// StartUnit restarts the lifecycle.
			m_unitInitialize	= false;
			this.gameObject.SetActiveRecursively( true );
		}
		else 
		{ 
			this.gameObject.SetActiveRecursively( false );
		}
	}

	/// <summary>
	/// 유닛 활성화
	/// </summary>
	private void ActiveUnit()
	{
		// A zero unit index skips activation entirely, leaving HP and state as they were.
		if( 0 == m_unitIndex ) { return; }

		InitUnitAiType( m_AIType );
		SetChangeUnitState( UnitState.Spawn );
		// Stop makes OnTriggerEnter ignore bullets until UnitSpawn sets Move; the collider is also
		// switched off below.
		m_stateManager.MoveState	= UnitMoveState.Stop;
		m_creationDeltaTime			= 0.0f;
		m_deadDeltaTime				= 0.0f;
		m_isPlay					= true;
		m_hp						= m_baseHp;

		if( null != m_colliderBox ) { m_colliderBox.enabled = false; }

		SoundManager.Instance.PlaySound( "zombie_appear" );

	}
	
	/// <summary>
	/// Sets the unit info.
	/// </summary>
	public void SetUnitInfo()
	{
		MonsterProperty monsterProperty = Table<MonsterProperty>.GetProperty( m_unitIndex );
		if( null == monsterProperty ) { return; }

		m_baseHp					= monsterProperty.HP;
		
		ChangeScale( monsterProperty.Scale );
		SetNaviAI( monsterProperty.ID );
		m_naviAI.NaviAIType			= monsterProperty.AIType;
		m_AIType					= monsterProperty.AIType;

	}

	#region Protected Method
	
	private void FixedUpdate()
	{
		if( !m_unitInitialize ) { return; }

		switch( m_unitState )
		{
		case UnitState.Spawn:
			// Inside FixedUpdate, Unity's Time.deltaTime returns the fixed step, so both timers
			// advance once per physics tick.
			m_creationDeltaTime += Time.deltaTime;
			if( m_creationTime < m_creationDeltaTime ) { UnitSpawn(); }
			break;
			
		case UnitState.Dead:
			m_deadDeltaTime	+= Time.deltaTime;
			if( m_deadAnimationTime < m_deadDeltaTime )	{ UnitDead(); }
			break;
			
		case UnitState.Strike:
			// Strike lasts a single tick: the next FixedUpdate resumes the agent and switches to
			// Run.
			SetStrike( false );
			break;
		}

		// 게임이 종료되는 경우
		if( !m_isPlay ) { return; }

		if( GameState.Instance.CurrentState == GamePlayState.Fail || 
			GameState.Instance.CurrentState == GamePlayState.PlayerDeadAction )
		{
			// Within 1.2 units of the target, the zombie attacks and stops its agent; m_isPlay
			// false skips this block on later ticks.
			if( 1.2f > m_naviAI.GetTargetDistance() )
			{
				SetChangeUnitState( UnitState.Attack );
				m_naviAI.IsNaviAgentEnable	= false;
				m_isPlay					= false;

				PlayAttackSound();
			}
		}

		// Only LuxuryZombie ticks NaviAI here; other kinds are updated, within this class, only
		// through the public UpdateNaviAI.
		if( UnitKind.LuxuryZombie == m_unitKind && null != m_naviAI ) { m_naviAI.UpdateNaviAI(); }
	}
	
	#region Unit Custom Event
	
	/// <summary>
	/// 유니스폰 이벤트
	/// </summary>
	private void UnitSpawn()
	{
		m_stateManager.MoveState		= UnitMoveState.Move;
		// The state is set directly rather than through SetChangeUnitState, so that the Spawn
		// guard in SetChangeUnitAiType is already cleared when the AI type is chosen below.
		m_unitState						= UnitState.Idle;
		m_naviAI.IsNaviAgentEnable		= true;
		m_naviAI.EnableNaviAI();

		if( !m_naviAI.IsOwner() ) { m_naviAI.Owner	= this; }

		if( null != m_colliderBox ) { m_colliderBox.enabled = true; }

		if( null != m_passiveEffect ) { EnablePassiveEffect( true ); }

		// Difficult 예외를 검사한다
		if(	GameDifficult.Expert == m_gameScene.GameDifficult && 
			GameDifficult.Easy != m_gameScene.SelectGameDifficult )
		{
			SetChangeUnitAiType( AIType.Chase );
		}
		else
		{
			SetChangeUnitAiType( m_naviAI.NaviAIType );
		}
	}
	
	/// <summary>
	/// Sets the unit naviA ioowner.
	/// </summary>
	public void SetUnitNaviAIOwner()
	{
		if( null != m_naviAI ) { m_naviAI.Owner = this; }
	}
	
	/// <summary>
	/// Changes the scale.
	/// </summary>
	/// <param name='v'>
	/// V.
	/// </param>
	public void ChangeScale( Vector3 v )
	{
		this.gameObject.transform.localScale = v;
	}
	
	/// <summary>
	/// Sets the navi AI.
	/// </summary>
	/// <param name='index'>
	/// Index.
	/// </param>
	public void SetNaviAI( int index )
	{
		MonsterProperty	monsterProp			= Table<MonsterProperty>.GetProperty( index );
		m_naviAI.IdleSpeed					= monsterProp.IdleSpeed;
		m_naviAI.ChaseSpeed					= monsterProp.ChaseSpeed;
		m_naviAI.EnemyCatchDistance			= monsterProp.EnemyCatchDistance;
	}
	
	/// <summary>
	/// Sets the navi AI.
	/// </summary>
	/// <param name='name'>
	/// Name.
	/// </param>
	public void SetNaviAI( string name )
	{
		MonsterProperty	monsterProp			= Table<MonsterProperty>.GetProperty( name );
		m_naviAI.IdleSpeed					= monsterProp.IdleSpeed;
		m_naviAI.ChaseSpeed					= monsterProp.ChaseSpeed;
		m_naviAI.EnemyCatchDistance			= monsterProp.EnemyCatchDistance;
	}
	
	private void DeadEvent()
	{
		m_naviAI.IsNaviAgentEnable			= false;

		if( null != m_passiveEffect ) { EnablePassiveEffect( false ); }
		// KingZombie gets no Dead particle, though its death sound still plays below.
		if( UnitKind.KingZombie != m_unitKind && null != m_particleManager ) { m_particleManager.Enable( ParticleType.Dead, this.transform.position ); }
		if( null != m_colliderBox ) { m_colliderBox.enabled = false; }
		
		switch( m_unitKind )
		{
		case UnitKind.Zombie:
			SoundManager.Instance.PlaySound( "zombie_dead" );
			break;
			
		case UnitKind.FunkyHairZombie:
			SoundManager.Instance.PlaySound( "funkyhairzombie_dead" );
			break;
			
		case UnitKind.CapZombie:
			SoundManager.Instance.PlaySound( "capzombie_dead" );
			break;
			
		case UnitKind.LuxuryZombie:
			SoundManager.Instance.PlaySound( "womanzombie_dead" );
			break;
			
		case UnitKind.KingZombie:
			SoundManager.Instance.PlaySound( "kingzombie_dead" );
			break;

		case UnitKind.ZombieQueen:
			SoundManager.Instance.PlaySound( "queenzombie_dead" );
			break;
		}
		
	}
	
	/// <summary>
	/// 유닛타격 이벤트
	/// </summary>
	private void UnitStrike()
	{
		// HP drops by the scene's current bullet power on each hit; e.g. 100 HP against power 30
		// goes 70, 40, 10, -20 and dies on the fourth hit.
		m_hp	-= m_gameScene.BulletPower;
		
		if( 0 >= m_hp )
		{
			SetChangeUnitState( UnitState.Dead );
			if( m_unitKind == UnitKind.ZombieQueen ) { m_gameScene.DieZombieQueen(); }
		}
		else
		{
			// 보스의 경우 피격 상태를 하지 않는다
			if( m_class != UnitClass.Boss ) { SetStrike( true ); }
		}
		
		// 총알 마크/ 피 이펙트를 실행한다
		if( m_strikeEffectTransform )
		{
			if( null == m_particleManager ) { return; }
			m_particleManager.Enable( ParticleType.BulletMark, m_strikeEffectTransform.position );
			m_particleManager.Enable( ParticleType.DeadBlood, this.transform.position );
		}
	}
	
	/// <summary>
	/// 유닛다이 이벤트
	/// </summary>
	private void UnitDead()
	{
		// ZombieQueen is left out here because UnitStrike has already reported its death through
		// DieZombieQueen.
		if( m_unitKind != UnitKind.ZombieQueen ) { m_gameScene.DeadMonster( this ); }
		Enable( false );
	}
	
	/// <summary>
	/// 유닛제거 이벤트
	/// </summary>
	private void DestroyObject()
	{
		GameObject.Destroy( this.gameObject );
	}
	
	/// <summary>
	/// 피격 여부를 설정한다
	/// </summary>
	/// <param name='isStrike'>
	/// Is strike.
	/// </param>
	private void SetStrike( bool isStrike )
	{
		// A dead zombie ignores both entering and leaving Strike.
		if( UnitState.Dead == m_unitState )	{ return; }

		if( isStrike )
		{
			// A hit switches the AI to Chase for good; the agent pauses only during the Strike
			// tick.
			if( AIType.Chase != m_naviAI.NaviAIType ) { m_naviAI.SetChangeAIType( AIType.Chase ); }
			SetChangeUnitState( UnitState.Strike );
			m_naviAI.IsNaviAgentEnable = false;
			SoundManager.Instance.PlaySound( "mc_damage" );
		}
		else
		{
			m_naviAI.IsNaviAgentEnable = true;
			SetChangeUnitState( UnitState.Run );
		}
	}

	#endregion

	#endregion
		
	#region Public Method
	
	/// <summary>
	/// 유닛 상태 변화
	/// </summary>
	public void SetChangeUnitState( UnitState type )
	{
		// Repeating the current state does nothing, so the Dead effects and sounds play once.
		if( type == m_unitState ) { return; }
		
		switch( type )
		{		
		case UnitState.Spawn:
			if( null != m_particleManager ) { m_particleManager.Enable( ParticleType.Appear, this.transform.position ); }
			break;
			
		case UnitState.Dead:
			DeadEvent();
			break;
		}
		
		m_unitState				= type;
		m_stateManager.ChangeState( type );
	}
	
	private void OnTriggerEnter( Collider col )
	{
		GameObject gameObj = col.gameObject;

		switch( gameObj.layer )
		{
		// Touching the player only counts after Spawn and before Dead.
		case (int)GameLayer.Player:
			if(	m_unitState != UnitState.Spawn && 
				m_unitState != UnitState.Dead )
			{ m_gameScene.PlayerStrikeByZombie(); }
			break;

		// 총알이 Body와 충돌을 하는 경우
		case 16:
			// Already inactive bullets are skipped, so a bullet touching several colliders counts
			// once; the bullet is deactivated even when this zombie cannot take damage.
			if( !col.gameObject.active ) { return; }
			col.gameObject.SetActiveRecursively( false );

			// Damage needs MoveState Move, which UnitSpawn sets, so a spawning zombie absorbs
			// bullets without harm.
			if( m_unitState == UnitState.Dead ) { return; }
			else if( m_stateManager.MoveState != UnitMoveState.Move ) { return; }

			UnitStrike();
			break;
		}
	}
	
	/// <summary>
	/// Sets the change unit ai type.
	/// </summary>
	/// <param name='type'>
	/// Type.
	/// </param>
	public override void SetChangeUnitAiType( AIType type )
	{
		// AI changes are refused while Dead, Spawn or Strike; types other than Move,
		// PointToPointGuard and Chase are ignored.
		if( UnitState.Dead == m_unitState || 
			UnitState.Spawn == m_unitState ||
			UnitState.Strike == m_unitState ) { return; }
		
		switch( type )
		{
		case AIType.Move:
		case AIType.PointToPointGuard:
			m_naviAI.SetChangeAIType( type );
			SetChangeUnitState( UnitState.Walk );
			break;
		case AIType.Chase:
			m_naviAI.SetChangeAIType( type );
			SetChangeUnitState( UnitState.Run );
			break;
		}
	}
	#endregion
	
	#region Private Method
	
	/// <summary>
	/// Inits the ai script.
	/// </summary>
	private void InitUnitAiType( AIType type )
	{
		// The agent stays off through the spawn delay; UnitSpawn switches it back on.
		m_naviAI.IsNaviAgentEnable			= false;
		m_naviAI.NaviAIType					= type;
		m_naviAI.InitNaviAI();
	}
	
	private void PlayAttackSound()
	{
		// KingZombie has no attack sound.
		switch( m_unitKind )
		{
		case UnitKind.Zombie:
		case UnitKind.FunkyHairZombie:
		case UnitKind.CapZombie:
		case UnitKind.LuxuryZombie:
		case UnitKind.ZombieQueen:
			SoundManager.Instance.PlaySound( "zombie_eat" );
			break;
		}
	}	
	
	/// <summary>
	/// INavAI Update 메소드를 호출한다
	/// </summary>
	public void UpdateNaviAI()
	{
		if( null != m_naviAI ) { m_naviAI.UpdateNaviAI(); }
	}

	/// <summary>
	/// 패시브 이팩트 사용
	/// </summary>
	private void EnablePassiveEffect( bool IsEnable )
	{
		if( IsEnable )
		{
			if( null != m_passiveEffect ) { m_passiveEffect.Enable( true ); }
		}
		else
		{
			if( null != m_passiveEffect ) { m_passiveEffect.Enable( false ); }
		}

	}
	#endregion
}
