/*
 * Mode selection screen that shows the dressed player, the pet when owned, the best time and the
 * coin balance. The freeplay and survival buttons open message boxes targeting this object. Play
 * and PlaySurvivalMode close the box, store the chosen GamePlayMode on m_main and load a randomly
 * chosen player scene. The stored mode is therefore the only thing that tells the two runs apart.
 */
using System.Collections.Generic;
using UnityEngine;


public class GameModeSelect : Scene
{
    [SerializeField] private GameObject m_player;
    [SerializeField] private GameObject m_pet;
    [SerializeField] private TextMesh m_timeText = null;
    [SerializeField] private TextMesh m_millisecond = null;
    [SerializeField] private TextMesh m_coin = null;
    List<ItemElement> m_equipItems = new List<ItemElement>();

    public GameModeSelect()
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

        // Pet visibility follows m_main.IsPet, which a Special purchase in the inventory sets.
        if (m_main.IsPet)
        {
            m_pet.SetActiveRecursively(true);
        }
        else
        {
            m_pet.SetActiveRecursively(false);
        }

        m_timeText.text = GlobalFunction.Instance.UpdateSecond(m_main.BestTime);
        m_millisecond.text = GlobalFunction.Instance.UpdateMilliSecond(m_main.BestTime);

        UpdateCoin();

        SoundManager.Instance.PlayMusic("bgm_title");
    }

    private void ClickFreeplayButton()
    {
        MessageBox.Instance.Send("GamePlay", gameObject);
    }

    private void ClickSurvivalButton()
    {
        MessageBox.Instance.Send("SurvivalMode", gameObject);
    }

    private void Play()
    {
        MessageBoxAdapter.Instance.DestroyMessageBox();

        m_main.PlayMode = GamePlayMode.Basic;
        m_main.SetChangeScene(GlobalFunction.Instance.GetRandomPlayerScene());
    }

    private void GoToMenu()
    {
        m_main.SetChangeScene("GameMenu");
    }

    /// <summary>
    /// Takes the same path as Play except for the stored mode, with the scene picked at random in
    /// either case.
    /// </summary>
    private void PlaySurvivalMode()
    {
        MessageBoxAdapter.Instance.DestroyMessageBox();

        m_main.PlayMode = GamePlayMode.Survival;
        m_main.SetChangeScene(GlobalFunction.Instance.GetRandomPlayerScene());
    }

    public void GoToCashShop()
    {
        m_main.SetChangeScene("GameCashShop");
    }

    private void UpdateCoin()
    {
        m_coin.text = m_main.UserCoin.ToString();
    }
}
