/*
 * Loads one key through WWW as a hand-stepped coroutine. Start creates the enumerator, each
 * Process call advances it one step, and IsDone becomes true once it ends. The callback receives
 * the key and WWW only when the download has a nonzero size.
 */
using UnityEngine;
using System.Collections;

public class AssetBundleLoader
{
	string m_key;
	WWW m_www;
	ExecuteDelegate m_executeDelegate;

	IEnumerator m_routine;
	bool m_isDone;

	public AssetBundleLoader(string key, ExecuteDelegate callback)
	{
		m_key = key;
		m_executeDelegate = callback;
	}
	
	~AssetBundleLoader()
	{
		if (null != m_www && null != m_www.assetBundle)
			m_www.assetBundle.Unload(true);
	}

	public bool IsDone { get { return m_isDone; } }
	public bool IsProcessing { get { return null != m_routine; } }
	public int Size { get { return m_www.size; } }

	public void Start()
	{
		m_routine = StartCoroutine().GetEnumerator();
	}

	public void Process()
	{
		// Requires Start first, because m_routine is null until then.
		m_isDone = !m_routine.MoveNext();
	}

	void Execute()
	{
		if (null != m_executeDelegate)
			m_executeDelegate(m_key, m_www);
	}

	IEnumerable StartCoroutine()
	{
		m_www = new WWW(m_key);

		while (!m_www.isDone)
		{
			yield return 0;
		}

		// A zero-size result ends without calling the callback.
		if (m_www.size != 0)
		{
			Execute();
		}
	}
}
