/*
 * Options screen backed by PlayerPrefs. Init reads the BGM, Sound and Vibration flags into the
 * check boxes, and each toggle writes the box's state back as 1 or 0. The music and sound toggles
 * also tell SoundManager to update, while vibration is only stored. A reset asks for confirmation
 * through a message box before clearing user data through m_main.
 */
using UnityEngine;


public class GameOption : Scene
{
    [SerializeField] private CheckBox m_bgm;
    [SerializeField] private CheckBox m_sound;
    [SerializeField] private CheckBox m_vibration;

    public GameOption()
    {
    }

    public override void Awake()
    {
        base.Awake();

        m_main.CurrentScene = this;
    }

    private void Start()
    {
        Init();
    }
    
    private void Init()
    {
        // Only the value 1 counts as on. GetInt returns 0 for a missing key, so every setting
        // reads as off until it is first written.
        bool isBGM = PlayerPrefs.GetInt("BGM") == 1 ? true : false;
        bool isSound = PlayerPrefs.GetInt("Sound") == 1 ? true : false;
        bool IsVibration = PlayerPrefs.GetInt("Vibration") == 1 ? true : false;

        // Checked holds the state and CheckImage the displayed mark, so both are set to keep them
        // in agreement.
        m_bgm.Checked = isBGM;
        m_bgm.CheckImage = isBGM;

        m_sound.Checked = isSound;;
        m_sound.CheckImage = isSound;

        m_vibration.Checked = IsVibration;
        m_vibration.CheckImage = IsVibration;

        SoundManager.Instance.PlayMusic("bgm_title");
    }
    
    private void GotoMenu()
    {
        m_main.SetChangeScene("GameMenu");
    }
    
    public void ClickResetData()
    {
        // The message box name matches the ResetData method on this object.
        MessageBox.Instance.Send("ResetData", gameObject);
    }

    /// <summary>
    /// The confirmation box is closed before the user data is reset.
    /// </summary>
    public void ResetData()
    {
        MessageBoxAdapter.Instance.DestroyMessageBox();
        m_main.ResetUserData();
    }
    
    public void ToggleBGM()
    {
        if (m_bgm.Checked)
        {
            PlayerPrefs.SetInt("BGM", 1);
        }
        else
        {
            PlayerPrefs.SetInt("BGM", 0);
        }
        
        SoundManager.Instance.UpdateMusicOnOff();
    }
    
    public void ToggleSound()
    {
        if (m_sound.Checked)
        {
            PlayerPrefs.SetInt("Sound", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
        }
        
        SoundManager.Instance.UpdateSoundOnOff();
    }

    public void ToggleVibration()
    {
        if (m_vibration.Checked)
        {
            PlayerPrefs.SetInt("Vibration", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Vibration", 0);
        }
    }
    
    private void GoToCredits()
    {
        m_main.SetChangeScene("GameCredits");
    }
}
