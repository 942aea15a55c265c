/*
 * Base class for every scene. Awake finds the GameApplication object or instantiates it from
 * Resources, caches its Main component and clears Main's scene-change flag. Subclasses call
 * base.Awake first and then register themselves with Main. The purchase, pause and fail hooks are
 * empty here and overridden by scenes that need them.
 */
using UnityEngine;

public class Scene : MonoBehaviour
{
	protected GameObject m_gameApplication;
	protected Main m_main;

	//Init
	public virtual void Awake()
	{
		m_gameApplication = GameObject.Find("GameApplication");
		
		// A scene started on its own has no GameApplication yet, so one is created. Renaming it
		// lets later Find calls locate it by name.
		if(null == m_gameApplication)
		{
			Object loader 			= Resources.Load("scene/GameApplication");
			m_gameApplication 		= Instantiate(loader) as GameObject;
			m_gameApplication.name 	= string.Format("GameApplication");
		}
		
		m_main = m_gameApplication.GetComponent<Main>();
		m_main.IsChangeScene = false;
	}
	
	public virtual void OnBuyCashItem(string key)
	{
	}
    
    public virtual void OnFailedToBuyItem()
    {
	}
	
	public virtual void PauseMessageBox()
	{
	}
	
	public virtual void FailMessageBox()
	{
	}
	
	//Properties
    public Main		Main 	{ get { return m_main; } }
	
	//Functions
}
