/*
 * Builds a stage's monster roster and spawns monster objects from table data.
 * SetMonsterCreationPercent reads a StageLevelProperty row, turning its ten percentages into
 * running totals paired with ten NPC ids. GetUnitIndex rolls 0 to 99 against those totals to pick
 * an id, which CreateMonster resolves through the MonsterProperty table into a model instance.
 * Created zombies receive the scene set through PlayScene, so that property should be assigned
 * before creating any.
 */
using UnityEngine;
using System.Collections.Generic;
using Shared.Table;

/// <summary>
/// 유닛 생성 담당
/// </summary>
public class UnitEditor : MonoBehaviour
{
	private GamePlay			m_playScene					= null;

	[SerializeField]
	private string				m_bossMonsterName			= string.Empty;

	/// <summary>
	/// Cumulative thresholds, matched by position with the NPC ids in m_selectStageUnit.
	/// </summary>
	private List<int> 			m_createPercent				= new List<int>();
	private List<int>			m_selectStageUnit			= new List<int>();
	private int 				m_selectStageIndex			= -1;

	// Property
	public GamePlay PlayScene
	{
		set{ m_playScene = value; }
	}

	public string BossName
	{
		get{ return m_bossMonsterName; }
	}
	// ------

	/// <summary>
	/// Sets the monster creation percent.
	/// </summary>
	/// <param name='stageLevel'>
	/// Stage level.
	/// </param>
	public void SetMonsterCreationPercent( int stageLevel )
	{
		m_selectStageIndex			= stageLevel;
		
		StageLevelProperty			monsterProp	= Table<StageLevelProperty>.GetProperty( m_selectStageIndex );
		int							percent		= 0;

		// Running totals: percents of 50, 30 and 20 with the rest 0 give thresholds 50, 80, 100,
		// then 100 seven more times.
		percent							= monsterProp.Percent0;
		m_createPercent.Add( percent );
		
		percent							+= monsterProp.Percent1;
		m_createPercent.Add( percent );
		
		percent							+= monsterProp.Percent2;
		m_createPercent.Add( percent );
		
		percent							+= monsterProp.Percent3;
		m_createPercent.Add( percent );
		
		percent							+= monsterProp.Percent4;
		m_createPercent.Add( percent );
		
		percent							+= monsterProp.Percent5;
		m_createPercent.Add( percent );
		
		percent							+= monsterProp.Percent6;
		m_createPercent.Add( percent );
		
		percent							+= monsterProp.Percent7;
		m_createPercent.Add( percent );
		
		percent							+= monsterProp.Percent8;
		m_createPercent.Add( percent );
		
		percent							+= monsterProp.Percent9;
		m_createPercent.Add( percent );
		

		m_selectStageUnit.Add( monsterProp.Npc0 );
		m_selectStageUnit.Add( monsterProp.Npc1 );
		m_selectStageUnit.Add( monsterProp.Npc2 );
		m_selectStageUnit.Add( monsterProp.Npc3 );
		m_selectStageUnit.Add( monsterProp.Npc4 );
		m_selectStageUnit.Add( monsterProp.Npc5 );
		m_selectStageUnit.Add( monsterProp.Npc6 );
		m_selectStageUnit.Add( monsterProp.Npc7 );
		m_selectStageUnit.Add( monsterProp.Npc8 );
		m_selectStageUnit.Add( monsterProp.Npc9 );
	}

	public int GetUnitIndex()
	{
		// Integer Random.Range excludes its maximum, so rand lies in 0 to 99.
		int rand = Random.Range( 0, 100 );
		int index = 0;

		// The first threshold above rand picks the slot: with thresholds 50, 80, 100, a roll of 65
		// passes 50 and stops at 80, returning Npc1. A zero percent repeats the previous total, so
		// its NPC can never be chosen.
		foreach( int val in m_createPercent )
		{
			if( rand < val ) { break; }
			index++;
		}

		return m_selectStageUnit[index];
	}

	/// <summary>
	/// Creates the monster.
	/// </summary>
	/// <returns>
	/// The monster.
	/// </returns>
	/// <param name='index'>
	/// Index.
	/// </param>
	public GameObject CreateMonster( int index )
	{
		MonsterProperty monster	= Table<MonsterProperty>.GetProperty( index );
		// Each lookup step returns null when the table row, the model, or the Zombie component is
		// missing.
		if( null == monster ) { return null; }

		GameObject gameObj		= ResourceManager.Instance.CreateObject( monster.ModelName );
		if( null == gameObj ) { return null; }

		Zombie zombie			= gameObj.GetComponent<Zombie>();
		if( null == zombie ) { return null; }

		// 참조성 변수 할당
		zombie.GameScene		= m_playScene;

		return gameObj;
	}

	/// <summary>
	/// Creates the boss.
	/// </summary>
	/// <returns>
	/// The boss.
	/// </returns>
	public GameObject CreateBoss()
	{
		// The boss model comes from the inspector field m_bossMonsterName rather than from a table
		// row.
		GameObject gameObj			= ResourceManager.Instance.CreateObject( m_bossMonsterName );
		
		Zombie zombie				= gameObj.GetComponent<Zombie>();
		if( null == zombie ) { return null; }
		
		// 참조성 변수 할당
		zombie.GameScene			= m_playScene;
		
		return gameObj;
	}
}
