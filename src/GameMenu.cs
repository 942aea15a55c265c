/*
 * Main menu that dresses the preview player in the saved equipment and shows the best time split
 * into seconds and milliseconds. Its handlers switch to the other scenes, and FixedUpdate
 * periodically triggers an emotion on the player model.
 */
using System.Collections.Generic;
using UnityEngine;


public class GameMenu : Scene
{
    [SerializeField] private GameObject m_player;
    [SerializeField] private TextMesh m_bestTime = null;
    [SerializeField] private TextMesh m_milliSecond = null;
    List<ItemElement> m_equipItems = new List<ItemElement>();
    /// <summary>
    /// Starts at 4 rather than 0, so the first emotion comes after about 4 seconds and later ones
    /// every 8 seconds.
    /// </summary>
    private float m_deltaTime = 4.0f;
    private const float m_stateChangeTime = 8.0f;

    public GameMenu()
    {
    }

    public override void Awake()
    {
        base.Awake();
        
		m_main.CurrentScene = this;
    }

    private void Start()
    {
        m_equipItems = m_main.EquipItemList;
        m_player.GetComponent<PartsSystem>().AttachEquipItem(m_player, m_equipItems);

        SoundManager.Instance.PlayMusic("bgm_title");

        m_bestTime.text = GlobalFunction.Instance.UpdateSecond(m_main.BestTime);
        m_milliSecond.text = GlobalFunction.Instance.UpdateMilliSecond(m_main.BestTime);
    }

    private void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so this timer counts
        // physics-step time.
        m_deltaTime += Time.deltaTime;

        if (m_deltaTime > m_stateChangeTime)
        {
            m_player.GetComponent<Player>().SetEmotion();
            m_deltaTime = 0.0f;
        }
    }
    
    private void ClickBackButton()
    {
        m_main.SetChangeScene("GameTitle");
    }
    
    private void ClickPlayButton()
    {
        m_main.SetChangeScene("GameModeSelect");
    }
    
    private void GoToGameOption() 
    {
        m_main.SetChangeScene("GameOption");
    }
    
    private void GoToInventory()
    {
        m_main.SetChangeScene("GameInventory");
    }

    private void GoToStoryScene()
    {
        m_main.SetChangeScene("GameStoryScene");
    }

    /// <summary>
    /// Opens an external web page in the system browser.
    /// </summary>
    private void OpenHomePage()
    {
        Application.OpenURL("http://www.facebook.com/samplegamepage");
    }
}
