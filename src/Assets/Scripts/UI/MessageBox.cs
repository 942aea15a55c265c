/*
 * Maps a message key to a configured message box. Send picks a setup method for the key. Each
 * setup method first builds the box through MessageBoxAdapter.SetMessage, which replaces any open
 * box and clears the receiver. Only then does it set the receiver and the button action names,
 * since the Yes and No setters read that receiver. An unknown key does nothing.
 */
using UnityEngine;
using Shared.Table;

public class MessageBox
{
    #region constant
    public const string MissionFail = "MissionFail";

    public const string GameQuit = "GameQuit";

    public const string ResetData = "ResetData";

    public const string Pause = "Pause";

    public const string GamePlayMessage = "GamePlay";

    public const string SurvivalMode = "SurvivalMode";
    #endregion

    private MessageBox() { }

    private static MessageBox m_uniqueInstance = null;

    public static MessageBox Instance
    {
        get
        {
            if (m_uniqueInstance == null)
            {
                m_uniqueInstance = new MessageBox();
            }

            return m_uniqueInstance;
        }
    }

    public void Send(string key, GameObject gameObject)
    {
        switch (key)
        {
            case MissionFail:
                {
                    SendMissionFail(gameObject);
                    break;
                }
            case GameQuit:
                {
                    SendGameQuit(gameObject);
                    break;
                }
            case ResetData:
                {
                    SendResetData(gameObject);
                    break;
                }
            case Pause:
                {
                    SendPause(gameObject);
                    break;
                }
            case GamePlayMessage:
                {
                    SendGamePlay(gameObject);
                    break;
                }
            case SurvivalMode:
                {
                    SendSurvivalMode(gameObject);
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// SetElement sets the receiver and both button actions in one call.
    /// </summary>
    private void SendMissionFail(GameObject gameObject)
    {
        MessageBoxAdapter.Instance.SetMessage(MessageBox.MissionFail);
        MessageBoxAdapter.Instance.SetElement(gameObject, "Retry", "Back");
    }

    private void SendGameQuit(GameObject gameObject)
    {
        MessageBoxAdapter.Instance.SetMessage(MessageBox.GameQuit);
        MessageBoxAdapter.Instance.Receiver = gameObject;
        // Quit and Resume are the names of Main's private methods; Main passes its own object as
        // the receiver.
        MessageBoxAdapter.Instance.Yes = "Quit";
        MessageBoxAdapter.Instance.No = "Resume";
    }

    private void SendResetData(GameObject gameObject)
    {
        MessageBoxAdapter.Instance.SetMessage(MessageBox.ResetData);
        MessageBoxAdapter.Instance.Receiver = gameObject;
        // Only the Yes action is set here; no No action is assigned.
        MessageBoxAdapter.Instance.Yes = "ResetData";
    }

    private void SendPause(GameObject gameObject)
    {
        MessageBoxAdapter.Instance.SetMessage(MessageBox.Pause);
        MessageBoxAdapter.Instance.SetElement(gameObject, "GoToGameMenu", "GameResume");
    }

    private void SendGamePlay(GameObject gameObject)
    {
        MessageBoxAdapter.Instance.SetMessage(MessageBox.GamePlayMessage);
        MessageBoxAdapter.Instance.Receiver = gameObject;
        MessageBoxAdapter.Instance.Yes = "Play";
    }

    private void SendSurvivalMode(GameObject gameObject)
    {
        // Uses the GamePlay table entry and differs from SendGamePlay only in its Yes action.
        MessageBoxAdapter.Instance.SetMessage(MessageBox.GamePlayMessage);
        MessageBoxAdapter.Instance.Receiver = gameObject;
        MessageBoxAdapter.Instance.Yes = "PlaySurvivalMode";
    }
}
