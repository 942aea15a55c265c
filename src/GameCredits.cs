/*
 * Credits screen that registers itself as the current scene and returns to the options screen
 * through GoToOption.
 */
using UnityEngine;


public class GameCredits : Scene
{
    public GameCredits()
    {
    }

    public override void Awake()
    {
        base.Awake();

        m_main.CurrentScene = this;
    }

    private void GoToOption()
    {
        m_main.SetChangeScene("GameOption");
    }
}
