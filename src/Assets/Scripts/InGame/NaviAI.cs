/*
 * Steers a NavMeshAgent in one of three modes: wandering to random points near where InitNaviAI
 * ran, pacing between that start point and one random guard point, or following the enemy. The
 * owner fills in the speeds, catch distance, enemy and owner, then calls InitNaviAI and
 * SetChangeAIType, and calls UpdateNaviAI repeatedly. Wander and guard modes do not switch to
 * chase themselves; they ask the owner to.
 */
using UnityEngine;

/// <summary>
/// 좀비의 이동 AI (배회, 두 지점 경계, 추격)
/// </summary>
[RequireComponent( typeof( UnityEngine.NavMeshAgent ) )]
[AddComponentMenu( "" )]
public class NaviAI : MonoBehaviour
{
	private const float			m_arriveDistance		= 0.5f;

	[SerializeField]
	private float				m_moveRange				= 5.0f;

	private NavMeshAgent		m_navMeshAgent			= null;
	private Transform			m_enemyTransform		= null;
	private Unit				m_owner					= null;
	private AIType				m_naviAIType			= AIType.None;
	private float				m_idleSpeed				= 0.0f;
	private float				m_chaseSpeed			= 0.0f;
	private float				m_enemyCatchDistance	= 0.0f;
	private Vector3				m_startPosition			= Vector3.zero;
	private Vector3				m_guardPosition			= Vector3.zero;

	public Transform EnemyTransform
	{
		set{ m_enemyTransform = value; }
	}

	public AIType NaviAIType
	{
		get{ return m_naviAIType; }
		set{ m_naviAIType = value; }
	}

	public float IdleSpeed
	{
		set{ m_idleSpeed = value; }
	}

	public float ChaseSpeed
	{
		set{ m_chaseSpeed = value; }
	}

	public float EnemyCatchDistance
	{
		set{ m_enemyCatchDistance = value; }
	}

	public bool IsNaviAgentEnable
	{
		set{ m_navMeshAgent.enabled = value; }
	}

	public Unit Owner
	{
		set{ m_owner = value; }
	}

	private void Awake()
	{
		m_navMeshAgent	= this.GetComponent<NavMeshAgent>();
	}

	#region Public Method

	/// <summary>
	/// 등장 위치를 기준으로 배회 / 경계 지점을 정한다
	/// </summary>
	public void InitNaviAI()
	{
		m_startPosition		= this.transform.position;
		m_guardPosition		= GetRandomPosition();
	}

	/// <summary>
	/// 이전 목적지를 지우고 이동을 시작한다
	/// </summary>
	public void EnableNaviAI()
	{
		// The current position counts as arrived on the next UpdateNaviAI, so a fresh wander or
		// guard target is picked then instead of an old destination.
		m_navMeshAgent.destination	= this.transform.position;
	}

	public bool IsOwner()
	{
		return null != m_owner;
	}

	public float GetTargetDistance()
	{
		return Vector3.Distance( this.transform.position, m_enemyTransform.position );
	}

	public void SetChangeAIType( AIType type )
	{
		m_naviAIType			= type;
		// Every type except Chase, None included, uses the idle speed.
		m_navMeshAgent.speed	= ( AIType.Chase == type ) ? m_chaseSpeed : m_idleSpeed;
	}

	public void UpdateNaviAI()
	{
		if( !m_navMeshAgent.enabled ) { return; }

		switch( m_naviAIType )
		{
		case AIType.Move:
		case AIType.PointToPointGuard:
			// Needs EnemyTransform and Owner set first; the chase check runs before the arrival
			// check.
			if( m_enemyCatchDistance > GetTargetDistance() ) { m_owner.SetChangeUnitAiType( AIType.Chase ); }
			else if( m_arriveDistance > Vector3.Distance( this.transform.position, m_navMeshAgent.destination ) )
			{
				// Wander picks a new random point. Guard heads for the guard point after arriving
				// at the start point, and heads back to the start after arriving anywhere else.
				if( AIType.Move == m_naviAIType )	{ m_navMeshAgent.destination = GetRandomPosition(); }
				else { m_navMeshAgent.destination = ( m_arriveDistance > Vector3.Distance( this.transform.position, m_startPosition ) ) ? m_guardPosition : m_startPosition; }
			}
			break;

		case AIType.Chase:
			m_navMeshAgent.destination	= m_enemyTransform.position;
			break;
		}
	}

	#endregion

	#region Private Method

	private Vector3 GetRandomPosition()
	{
		// Offsets x and z each by up to ±m_moveRange and keeps y, so with 5 the point lies in a 10
		// by 10 square around the start.
		return m_startPosition + new Vector3( Random.Range( -m_moveRange, m_moveRange ), 0.0f, Random.Range( -m_moveRange, m_moveRange ) );
	}

	#endregion
}
