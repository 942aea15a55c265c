/*
 * Shows the prologue as a horizontal strip of cuts. DragPrologue moves the cut index by one within
 * the list and sets a target x of minus index times m_width. Update then slides the strip's parent
 * 50 units per frame toward that target, snaps when it is within 10, and shows the menu button on
 * the last cut. NextScene goes to GameMenu once the tutorial flag is set; otherwise it sets the
 * flag, saves it and starts a tutorial in a random player scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameStoryScene : Scene
{
	#region variables
	[SerializeField] 
	private float							m_width;
	[SerializeField] 
	private List<GameObject>				m_storyCutList = new List<GameObject>();
	[SerializeField] 
	private Transform						m_storyCurParent;
	[SerializeField] 
	private GameObject						m_menuButton;
	
	private int								m_storyCutIndex;
	private float							m_targetPos;
	private bool							m_isSlide;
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
		SoundManager.Instance.PlayMusic("bgm_prologue");
	}
	
	private void Update()
	{
		if(false == m_isSlide)
			return;
		
		Vector3 pos = m_storyCurParent.localPosition;
		
		// Moves a fixed 50 units per frame.
		if(m_targetPos < pos.x)
		{
			pos.x -= 50;
		}
		else if(m_targetPos > pos.x)
		{
			pos.x += 50;
		}
		
		if(Mathf.Abs(pos.x - m_targetPos) < 10f)
		{
			pos.x = m_targetPos;
			m_storyCurParent.localPosition = pos;
			
			m_isSlide = false;
			
			// The menu button appears only once the last cut has settled.
			if(m_storyCutList.Count == m_storyCutIndex + 1)
			{
				m_menuButton.SetActiveRecursively(true);
			}
		}
		else
		{
			m_storyCurParent.localPosition = pos;
		}
	}
	
	private void DragPrologue(float value)
	{
		// A negative drag goes back and a positive one goes forward, and neither moves past the
		// ends. A zero value keeps the index but still restarts the slide and hides the button.
		if(0 > value)
		{
			if(0 >= m_storyCutIndex)
				return;
			
			m_storyCutIndex--;
		}
		else if(0 < value)
		{
			if(m_storyCutList.Count <= m_storyCutIndex + 1)
				return;
			
			m_storyCutIndex++;
		}
		
		m_isSlide = true;
		// For example, index 2 with a width of 800 gives a target of -1600.
		m_targetPos = m_storyCutIndex * m_width * -1;
		
		m_menuButton.SetActiveRecursively(false);
	}
	
	private void NextScene()
	{
		if(m_main.IsTutorial)
		{
			m_main.SetChangeScene("GameMenu");
		}
		else
		{
			GoToTutorial();
		}
	}
	
	private void GoToTutorial()
	{
		// The tutorial flag is saved before the tutorial starts, so this path runs only while the
		// flag is unset.
		if(false == m_main.IsTutorial)
		{
			m_main.IsTutorial = true;
			m_main.SaveUserData();
		}
		
		m_main.PlayMode = GamePlayMode.Tutorial;
		m_main.SetChangeScene(GlobalFunction.Instance.GetRandomPlayerScene());
	}
}
