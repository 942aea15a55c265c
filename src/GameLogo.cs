/*
 * Logo screen that advances through two stages on touch. The first touch fades in the coming-soon
 * image and hides the logo, and the next touch loads the title scene. FadeCommingSoon makes the
 * same first step but leaves the logo visible.
 */
using UnityEngine;


public class GameLogo : Scene
{
    [SerializeField] private Fade m_logo;
    [SerializeField] private Fade m_commingSoon;
    private StageType m_stageType = StageType.Logo;

    private enum StageType
    {
        None = 0,
        Logo,
        CommingSoon
    }

    public GameLogo()
    {
    }

    public override void Awake()
    {
        base.Awake();

        m_main.CurrentScene = this;
    }

    private void Start()
    {
        SoundManager.Instance.PlayMusic("bgm_ci");
    }

    private void GoToTitleScene()
    {
        m_main.SetChangeScene("GameTitle");
    }

    private void TouchScreen()
    {
        if (m_stageType == StageType.Logo)
        {
            m_commingSoon.FadeStart();
            m_stageType = StageType.CommingSoon;
            m_logo.gameObject.SetActiveRecursively(false);
        }
        else if (m_stageType == StageType.CommingSoon)
        {
            GoToTitleScene();
        }
    }

    /// <summary>
    /// Acts only in the Logo stage, so it does nothing once a touch has already advanced the stage.
    /// </summary>
    private void FadeCommingSoon()
    {
        if (m_stageType == StageType.Logo)
        {
            m_commingSoon.FadeStart();
            m_stageType = StageType.CommingSoon;
        }
    }
}
