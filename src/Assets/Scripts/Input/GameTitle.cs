/*
 * Title screen. Update sways the main camera along x at one unit per second: rightward until
 * m_deltaLength exceeds m_rightLength, then leftward until it drops below 0. The first screen
 * click plays a sound and starts the fade, and later clicks are ignored. NextScene sends the
 * player to the story scene once, saving that flag, and to GameMenu after that.
 */
using UnityEngine;

public class GameTitle : Scene
{
	[SerializeField]
	private Fade						m_fadeIn;
	
	[SerializeField]
	private float						m_rightLength;
	
	private float						m_deltaLength;
	private bool						m_isRightMove			= true;
	
	private Vector3					m_cameraPosition;
	
	private bool						m_clickScreen;
	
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
		SoundManager.Instance.PlayMusic("bgm_title");
		
		m_cameraPosition = Camera.mainCamera.transform.position;
	}
	
	private void Update()
	{
		if(m_isRightMove)
		{
			m_deltaLength += Time.deltaTime;
		
			// m_deltaLength tracks the time spent moving, so the leftward leg undoes the same
			// distance.
			if(m_deltaLength > m_rightLength)
			{
				m_isRightMove = false;
			}
			
			m_cameraPosition.x += Time.deltaTime;
		}
		else
		{
			m_deltaLength -= Time.deltaTime;
		
			if(0 > m_deltaLength)
			{
				m_isRightMove = true;
			}
			
			m_cameraPosition.x -= Time.deltaTime;
		}
		
		Camera.mainCamera.transform.position = m_cameraPosition;
	}
	
	void NextScene()
	{
		if(!m_main.IsStoryScene)
		{
			m_main.IsStoryScene = true;
			m_main.SaveUserData();
			
			m_main.SetChangeScene("GameStoryScene");
		}
		else
		{
			m_main.SetChangeScene("GameMenu");
		}
	}
	
	void GoToGameMenu()
	{
		m_main.SetChangeScene("GameMenu");
	}
	
	void ClickScreen()
	{
		// Guards against starting the fade more than once.
		if(m_clickScreen)
			return;
		
		m_clickScreen = true;
		SoundManager.Instance.PlaySound("screen");
		m_fadeIn.FadeStart();
	}
}
