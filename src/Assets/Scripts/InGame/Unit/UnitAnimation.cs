/*
 * Maps a unit's gameplay state to a named clip on the Animation component and plays it. UnitAni
 * rows, set in the inspector, pair an AniState with a clip name. UpdateAnimationState turns a
 * UnitState into m_aniState, refining walk-attack by the angle between movement and facing, then
 * plays the clip of the first matching row.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class UnitAni
{
	[SerializeField]
	private AniState		state	= AniState.Idle;
	[SerializeField]
	private string			name	= string.Empty;
	
	// Property ----------
	public AniState State
	{
		get{ return state; }
	}
	
	public string Name
	{
		get{ return name; }
	}

}

/// <summary>
/// 유닛 에니메이션 클래스
/// </summary>
[RequireComponent( typeof( UnityEngine.Animation ) )]
[AddComponentMenu( "" )]
public class UnitAnimation : MonoBehaviour
{
	private Unit					m_unit			= null;
	
	[SerializeField]
	private List<UnitAni>			m_aniList		= new List<UnitAni>();
	[SerializeField]
	private AniState				m_aniState		= AniState.Idle;
	
	#region Private Method
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		// Unit is read only by the walk-attack branch; without it that branch leaves m_aniState
		// unchanged, so the previous clip is played again.
		m_unit	= this.GetComponent<Unit>();
	}
	
	/// <summary>
	/// 현재 애니메이션 상태를 업데이트
	/// </summary>
	private void UpdateAnimationPlay()
	{
		// Find returns the first row with the current state, so a later duplicate is never used;
		// with no matching row nothing plays.
		UnitAni ani = m_aniList.Find( rhs => rhs.State == m_aniState );
		if( null == ani ) { return; }

		this.gameObject.animation.Play( ani.Name );
	}
	
	/// <summary>
	/// Checks the dual stick animation.
	/// </summary>
	public void CheckDualStickAnimation( UnitState state )
	{
		if( UnitState.WalkAttack != state ) { return; }
		if( null == m_unit ) { return; }
		// Traced through the branches: an angle up to 45 or from 315 gives plain Attack, above 45
		// up to 135 LeftWalkAttack, above 135 up to 225 BackWalkAttack, and above 225 below 315
		// RightWalkAttack; e.g. 200 gives BackWalkAttack.
		float angle = GlobalFunction.Instance.ContAngle( m_unit.MoveDirection, m_unit.RotationDirection );
		if( 315.0f <= angle || 45.0f >= angle )
		{
			m_aniState = AniState.Attack;
		}
		else if( 135.0f >= angle )
		{
			if( 180.0f >= angle ) 	{ m_aniState = AniState.LeftWalkAttack; }
			else {	m_aniState = AniState.RightWalkAttack; }
		}
		else if( 225.0f >= angle )
		{
			m_aniState = AniState.BackWalkAttack;
		}
		else if( 315 >= angle )
		{
			if( 180.0f >= angle )	{ m_aniState = AniState.LeftWalkAttack; }
			else { m_aniState = AniState.RightWalkAttack; }
		}
			
		UpdateAnimationPlay();
	}

	#endregion

	#region Public Method

	/// <summary>
	/// 에니메이션 상태를 업데이트 한다
	/// </summary>
	/// <param name='state'>
	/// State.
	/// </param>
	public void UpdateAnimationState( UnitState state )
	{
		switch( state )
		{
		case UnitState.Idle:
			m_aniState			= AniState.Idle;
			break;
			
		case UnitState.Walk:
			m_aniState			= AniState.Walk;
			break;
			
		case UnitState.Attack:
			m_aniState			= AniState.Attack;
			break;
			
		case UnitState.WalkAttack:
			CheckDualStickAnimation( state );
			break;
			
		case UnitState.Spawn:
			m_aniState			= AniState.Spawn;
			break;
			
		case UnitState.Dead:
			m_aniState			= AniState.Dead;
			break;
			
		case UnitState.Strike:
			m_aniState			= AniState.Strike;
			break;
			
		case UnitState.StandAttack:
			m_aniState			= AniState.StandAttack;
			break;
			
		case UnitState.Run:
			m_aniState			= AniState.Run;
			break;
		}
		
		UpdateAnimationPlay();
	}

	#endregion
}
