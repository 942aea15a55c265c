/*
 * Runs the coin shop screen. Each coin button opens a cash confirmation box whose Yes handler is
 * named after one of the PurchaseCoin methods on this object, and that method passes a store
 * product identifier to m_main. While a request is pending, m_main.IsSendBuyMessage blocks further
 * clicks. The HUD buttons stay disabled until m_main calls OnBuyCashItem or OnFailedToBuyItem,
 * which re-enable them and show a result message. The back button returns to whichever scene
 * recorded itself in PrevSceneName and falls back to the main menu.
 */
using System;
using UnityEngine;
using Shared.Table;

public class GameCashShop : Scene
{
    public GameCashShop()
    {
    }

    public override void Awake()
    {
        base.Awake();

        m_main.CurrentScene = this;
    }

    /// <summary>
    /// Does nothing while a purchase is in flight. Otherwise the box's Yes action is routed by name
    /// to this object, so the Yes string has to match a method name here.
    /// </summary>
    private void ClickCoin_30()
    {
        if (m_main.IsSendBuyMessage)
            return;

        MessageBoxAdapter.Instance.DrawCashBox(10);
        MessageBoxAdapter.Instance.Receiver = gameObject;
        MessageBoxAdapter.Instance.Yes = "PurchaseCoin_30";
    }

    private void ClickCoin_70()
    {
        if (m_main.IsSendBuyMessage)
            return;

        MessageBoxAdapter.Instance.DrawCashBox(50);
        MessageBoxAdapter.Instance.Receiver = gameObject;
        MessageBoxAdapter.Instance.Yes = "PurchaseCoin_70";
    }


    private void ClickCoin_110()
    {
        if (m_main.IsSendBuyMessage)
            return;

        MessageBoxAdapter.Instance.DrawCashBox(100);
        MessageBoxAdapter.Instance.Receiver = gameObject;
        MessageBoxAdapter.Instance.Yes = "PurchaseCoin_110";
    }

    private void ClickCoin_150()
    {
        if (m_main.IsSendBuyMessage)
            return;

        MessageBoxAdapter.Instance.DrawCashBox(300);
        MessageBoxAdapter.Instance.Receiver = gameObject;
        MessageBoxAdapter.Instance.Yes = "PurchaseCoin_150";
    }

    private void PurchaseCoin_30()
    {
        RequestCashItem("zombiesloli.30coin");
    }

    private void PurchaseCoin_70()
    {
        RequestCashItem("zombiesloli.70coin");
    }

    private void PurchaseCoin_110()
    {
        RequestCashItem("zombiesloli.110coin");
    }

    private void PurchaseCoin_150()
    {
        RequestCashItem("zombiesloli.150coin");
    }

    /// <summary>
    /// The order matters: the confirmation box is closed and the HUD buttons are disabled before
    /// the request is sent. Nothing can then be clicked again until one of the result callbacks
    /// turns the buttons back on.
    /// </summary>
    private void RequestCashItem(string name)
    {
        System.GC.Collect();

        DestroyMessageBox();

        EnableUI(false);

        m_main.RequestCashItem(name);
    }

    private void DestroyMessageBox()
    {
        MessageBoxAdapter.Instance.DestroyMessageBox();
    }

    private void ClickBackButton()
    {
        if (m_main.IsSendBuyMessage)
            return;

        // GameInventory stores its own object name here when it starts, so coming from the
        // inventory returns there. An empty name means no caller recorded one, and the menu is
        // used instead.
        if (0 < m_main.PrevSceneName.Length)
        {
            m_main.SetChangeScene(m_main.PrevSceneName);
        }
        else
        {
            m_main.SetChangeScene("GameMenu");
        }
    }

    /// <summary>
    /// Only Button components under the object named HUD are toggled. GetComponentsInChildren skips
    /// inactive objects, so their buttons keep their current state.
    /// </summary>
    private void EnableUI(bool isEnable)
    {
        GameObject hud = GameObject.Find("HUD");
        Button[] buttons = hud.GetComponentsInChildren<Button>();

        if (isEnable)
        {
            for (int i = 0; i < buttons.Length; ++i)
            {
                buttons[i].enabled = true;
            }
        }
        else
        {
            for (int i = 0; i < buttons.Length; ++i)
            {
                buttons[i].enabled = false;
            }
        }
    }

    public override void OnBuyCashItem(string key)
    {
        EnableUI(true);

        MessageBoxAdapter.Instance.SetMessage("PurchaseCompleted");
        MessageBoxAdapter.Instance.Receiver = gameObject;
    }

    public override void OnFailedToBuyItem()
    {
        EnableUI(true);

        MessageBoxAdapter.Instance.SetMessage("PurchaseFailed");
        MessageBoxAdapter.Instance.Receiver = gameObject;
    }
}
