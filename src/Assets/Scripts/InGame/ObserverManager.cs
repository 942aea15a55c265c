/*
 * A lazily created singleton that keeps one list of components per ObserverType, indexed by the
 * enum's integer value. GetObservers hands out the shared list itself, so whatever one caller
 * adds, removes or clears is seen by every other caller.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ObjectManager가 등록한 오브젝트를 종류별로 보관
/// </summary>
public class ObserverManager
{
	private static ObserverManager	m_uniqueInstance	= null;

	private List<Component>[]		m_observers			= new List<Component>[ (int)ObserverType.MaxObserverCount ];

	private ObserverManager()
	{
		for( int i = 0; i < m_observers.Length; i++ ) { m_observers[i] = new List<Component>(); }
	}

	public static ObserverManager Instance
	{
		get
		{
			if( null == m_uniqueInstance ) { m_uniqueInstance = new ObserverManager(); }
			return m_uniqueInstance;
		}
	}

	#region Public Method

	public void AddObserver( ObserverType type, Component observer )
	{
		m_observers[(int)type].Add( observer );
	}

	public List<Component> GetObservers( ObserverType type )
	{
		return m_observers[(int)type];
	}

	public void ClearObservers( ObserverType type )
	{
		m_observers[(int)type].Clear();
	}

	#endregion
}
