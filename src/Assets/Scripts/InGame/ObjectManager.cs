/*
 * Spawns and recycles zombies, bullets and items around the player, and keeps each of them in
 * ObserverManager's shared per-type lists. Reuse is by name: an inactive registered object whose
 * GameObject name matches is taken before a new one is created. Start needs GamePlay and
 * UnitEditor on this object and a scene object named ParticleManager. m_liveUnits holds only the
 * zombies counted against MaxUnitCount.
 */
using UnityEngine;
using System.Collections.Generic;
using Shared.Table;

/// <summary>
/// 플레이 씬의 유닛, 총알, 아이템 생성과 관리
/// </summary>
public class ObjectManager : MonoBehaviour
{
	[SerializeField]
	private string[]			m_itemNames				= { "item_shoes", "item_gun" };
	[SerializeField]
	private float				m_unitSpawnDistance		= 12.0f;
	[SerializeField]
	private float				m_itemSpawnDistance		= 5.0f;

	private GamePlay			m_playScene				= null;
	private UnitEditor			m_unitEditor			= null;
	private ParticleManager		m_particleManager		= null;
	private List<Zombie>		m_liveUnits				= new List<Zombie>();
	private int					m_maxUnitCount			= 0;

	public int MaxUnitCount
	{
		set{ m_maxUnitCount = value; }
	}

	private void Awake()
	{
		// The lists live in a static singleton that outlives the scene, so they are emptied before
		// this manager registers anything.
		for( ObserverType type = ObserverType.Unit; type < ObserverType.MaxObserverCount; type++ ) { ObserverManager.Instance.ClearObservers( type ); }
	}

	private void Start()
	{
		m_playScene			= this.GetComponent<GamePlay>();
		m_unitEditor		= this.GetComponent<UnitEditor>();
		m_particleManager	= GameObject.Find( "ParticleManager" ).GetComponent<ParticleManager>();
	}

	private void FixedUpdate()
	{
		// Inactive pooled zombies are in this list too and are updated as well.
		foreach( Zombie zombie in ObserverManager.Instance.GetObservers( ObserverType.Unit ) ) { zombie.UpdateNaviAI(); }
	}

	#region Unit

	/// <summary>
	/// 살아있는 좀비가 MaxUnitCount보다 적으면 채운다 (죽은 같은 몬스터를 재사용)
	/// </summary>
	public void CheckGameUnitCount()
	{
		// Each pass adds one zombie, so with a maximum of 10 and 7 alive the loop runs three
		// times; a maximum of 0 spawns nothing.
		while( m_liveUnits.Count < m_maxUnitCount )
		{
			MonsterProperty	monster	= Table<MonsterProperty>.GetProperty( m_unitEditor.GetUnitIndex() );
			// Matching uses the monster's ModelName against GameObject names, while SpawnUnit is
			// given its Name.
			Zombie			zombie	= FindObserver( ObserverType.Unit, monster.ModelName ) as Zombie;
			if( null == zombie )
			{
				zombie	= m_unitEditor.CreateMonster( monster.ID ).GetComponent<Zombie>();
				ObserverManager.Instance.AddObserver( ObserverType.Unit, zombie );
			}

			m_liveUnits.Add( zombie );
			SpawnUnit( zombie, monster.Name );
		}
	}

	public void CreateBoss()
	{
		// The boss is always created new and never joins m_liveUnits, so it does not count against
		// MaxUnitCount.
		Zombie zombie = m_unitEditor.CreateBoss().GetComponent<Zombie>();
		ObserverManager.Instance.AddObserver( ObserverType.Unit, zombie );
		SpawnUnit( zombie, m_unitEditor.BossName );
	}

	public void DeadMonster( Zombie zombie )
	{
		// The zombie stays registered for reuse, and the next CheckGameUnitCount refills the freed
		// slot.
		m_liveUnits.Remove( zombie );
	}

	public void ChangeUnitState( UnitState state )
	{
		foreach( Zombie zombie in ObserverManager.Instance.GetObservers( ObserverType.Unit ) ) { zombie.SetChangeUnitState( state ); }
	}

	public void SetObserverUnitAiTypeChase()
	{
		foreach( Zombie zombie in ObserverManager.Instance.GetObservers( ObserverType.Unit ) ) { zombie.SetChangeUnitAiType( AIType.Chase ); }
	}

	#endregion

	#region Bullet

	public void CreateBullet( string name, Vector3 gunPoint, Vector3 forward, float yAngle, Vector3 gunPos )
	{
		Bullet bullet = FindObserver( ObserverType.Bullet, name ) as Bullet;
		if( null == bullet )
		{
			bullet	= ResourceManager.Instance.CreateObject( name ).GetComponent<Bullet>();
			ObserverManager.Instance.AddObserver( ObserverType.Bullet, bullet );
		}

		bullet.StartPos					= gunPoint;
		bullet.Direction				= forward;
		// Resetting before rotating keeps a reused bullet's old rotation from adding up, so the
		// bullet ends up facing yAngle about y.
		bullet.transform.rotation		= Quaternion.identity;
		bullet.transform.Rotate( new Vector3( 0.0f, yAngle, 0.0f ) );
		bullet.gameObject.SetActiveRecursively( true );

		m_particleManager.Enable( ParticleType.EmptyBullet, gunPos );
	}

	#endregion

	#region Item

	public void Createitem( GamePlay playScene, GameDifficult difficult )
	{
		foreach( string name in m_itemNames )
		{
			Item item			= ResourceManager.Instance.CreateObject( name ).GetComponent<Item>();
			item.PlayScene		= playScene;
			item.gameObject.SetActiveRecursively( false );
			ObserverManager.Instance.AddObserver( ObserverType.Item, item );
		}
	}

	public void SetItemSpawn()
	{
		List<Component>	items	= ObserverManager.Instance.GetObservers( ObserverType.Item );
		// The integer Random.Range excludes its upper bound, so any registered item can be picked,
		// even one already active. The list must not be empty.
		Item			item	= items[ Random.Range( 0, items.Count ) ] as Item;

		item.gameObject.SetActiveRecursively( true );
		item.Active( GetSpawnPosition( m_itemSpawnDistance ) );
	}

	public void ChangeItemState( UnitState state )
	{
		foreach( Item item in ObserverManager.Instance.GetObservers( ObserverType.Item ) ) { item.ChangeItemState( state ); }
	}

	#endregion

	#region Private Method

	private void SpawnUnit( Zombie zombie, string name )
	{
		zombie.transform.position	= GetSpawnPosition( m_unitSpawnDistance );
		zombie.Enable( true );
		zombie.StartUnit( name );
	}

	private Vector3 GetSpawnPosition( float distance )
	{
		// Random x and z in [-1, 1], once normalized, put the point exactly distance away on the
		// level plane: (0.3, 0, -0.4) becomes (0.6, 0, -0.8), which at 12 gives an offset of (7.2,
		// 0, -9.6).
		Vector3 direction = new Vector3( Random.Range( -1.0f, 1.0f ), 0.0f, Random.Range( -1.0f, 1.0f ) );
		direction.Normalize();

		return m_playScene.PlayerPosition + direction * distance;
	}

	private Component FindObserver( ObserverType type, string name )
	{
		// The first inactive object with exactly that name wins, in list order; null if none.
		return ObserverManager.Instance.GetObservers( type ).Find( rhs => !rhs.gameObject.active && name == rhs.gameObject.name );
	}

	#endregion
}
