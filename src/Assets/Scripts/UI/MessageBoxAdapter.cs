/*
 * Keeps at most one message box alive: every method that builds a box destroys the open one first,
 * and DestroyMessageBox clears both the box and its receiver. Boxes come from prefabs by name
 * through ResourceManager. SetMessage chooses a single- or double-button prefab from a table row,
 * while the reward, purchase and cash variants use fixed prefabs. Button wiring goes to the box's
 * MessageBoxUI and needs both a box and a receiver in place.
 */
using UnityEngine;
using Shared.Table;

public class MessageBoxAdapter
{
    private MessageBoxAdapter() { }

    private static MessageBoxAdapter m_uniqueInstance = null;

    /// <summary>
    /// Object whose transform becomes the buttons' target; cleared together with the box.
    /// </summary>
    private GameObject m_receiver;

    private GameObject m_messageBox;

    public static MessageBoxAdapter Instance
    {
        get
        {
            if (m_uniqueInstance == null)
            {
                m_uniqueInstance = new MessageBoxAdapter();
            }

            return m_uniqueInstance;
        }
    }

    /// <summary>
    /// Receiver must be set after the box is built and before Yes or No, since both read its
    /// transform.
    /// </summary>
    public string Yes
    {
        set
        {
            m_messageBox.GetComponent<MessageBoxUI>().SetMessageBoxYesTarget(m_receiver.transform);
            m_messageBox.GetComponent<MessageBoxUI>().Yes(value);
        }
    }

    public string No
    {
        set
        {
            m_messageBox.GetComponent<MessageBoxUI>().SetMessageBoxNoTarget(m_receiver.transform);
            m_messageBox.GetComponent<MessageBoxUI>().No(value);
        }
    }

    public void YesParameter(string parameter)
    {
        m_messageBox.GetComponent<MessageBoxUI>().YesParameter(parameter);
    }

    public GameObject Receiver
    {
        set { m_receiver = value; }
    }

    /// <summary>
    /// Looks up the table row by index; SetMessage(string) does the same by key name. A missing row
    /// returns after the old box is already gone, leaving no box open.
    /// </summary>
    public void SetMessage(int index)
    {
        if (null != m_messageBox)
        {
            DestroyMessageBox();
        }

        MessageBoxProperty boxProperty = Table<MessageBoxProperty>.GetProperty(index);

        if (null == boxProperty)
        {
            return;
        }

        if (boxProperty.MessageBoxType == MessageBoxType.SingleButton)
        {
            m_messageBox = ResourceManager.Instance.CreateUI("MessageBox_SingleButton");
        }
        else if (boxProperty.MessageBoxType == MessageBoxType.DoubleButton)
        {
            m_messageBox = ResourceManager.Instance.CreateUI("MessageBox_DoubleButton");
        }

        // The box is named after its type, for example SingleButton.
        m_messageBox.name = boxProperty.MessageBoxType.ToString();

        // MessageBoxUI reloads the button images from the same row, looked up again by its ID.
        m_messageBox.GetComponent<MessageBoxUI>().SettingButtonImage(boxProperty.ID);
        m_messageBox.GetComponent<MessageBoxUI>().DrawTextImage(boxProperty.TextImageName);
    }

    public void SetMessage(string name)
    {
        if (null != m_messageBox)
        {
            DestroyMessageBox();
        }

        MessageBoxProperty boxProperty = Table<MessageBoxProperty>.GetProperty(name);

        if (null == boxProperty)
        {
            return;
        }

        if (boxProperty.MessageBoxType == MessageBoxType.SingleButton)
        {
            m_messageBox = ResourceManager.Instance.CreateUI("MessageBox_SingleButton");
        }
        else if (boxProperty.MessageBoxType == MessageBoxType.DoubleButton)
        {
            m_messageBox = ResourceManager.Instance.CreateUI("MessageBox_DoubleButton");
        }

        m_messageBox.name = boxProperty.MessageBoxType.ToString();

        m_messageBox.GetComponent<MessageBoxUI>().SettingButtonImage(boxProperty.ID);
        m_messageBox.GetComponent<MessageBoxUI>().DrawTextImage(boxProperty.TextImageName);
    }

    public void SetRewardMessageBox(int itemIndex)
    {
        if (null != m_messageBox)
        {
            DestroyMessageBox();
        }

        m_messageBox = ResourceManager.Instance.CreateUI("RewardMessageBox");
        m_messageBox.name = "RewardMessageBox";
        m_messageBox.GetComponent<MessageBoxUI>().SetRewardItem(itemIndex);
    }

    /// <summary>
    /// The price picks the prefab: 3, 5, 7 or 9 select the matching coin variant, and 150 selects
    /// the package box. Any other price returns false, with the previous box already destroyed.
    /// </summary>
    public bool SetPurchaseItemMessageBox(string name, int coin)
    {
        if (null != m_messageBox)
        {
            DestroyMessageBox();
        }

        switch (coin)
        {
            case 3:
                {
                    m_messageBox = ResourceManager.Instance.CreateUI("PurchaseItemBox_3coin");
                    break;
                }
            case 5:
                {
                    m_messageBox = ResourceManager.Instance.CreateUI("PurchaseItemBox_5coin");
                    break;
                }
            case 7:
                {
                    m_messageBox = ResourceManager.Instance.CreateUI("PurchaseItemBox_7coin");
                    break;
                }
            case 9:
                {
                    m_messageBox = ResourceManager.Instance.CreateUI("PurchaseItemBox_9coin");
                    break;
                }
            case 150:
                {
                    m_messageBox = ResourceManager.Instance.CreateUI("PackageItemBox");
                    break;
                }
            default:
                {
                    return false;
                }
        }

        m_messageBox.name = "PurchaseItemMessageBox";
        m_messageBox.GetComponent<MessageBoxUI>().SetPurchaseitem(name);

        return true;
    }

    /// <summary>
    /// A price of 10, 50, 100 or 300 maps to cash box 01 to 04; any other price leaves no box open.
    /// </summary>
    public void DrawCashBox(int coin)
    {
        if (null != m_messageBox)
        {
            DestroyMessageBox();
        }

        switch (coin)
        {
            case 10:
                {
                    m_messageBox = ResourceManager.Instance.CreateUI("MessageBoxCash_01");
                    m_messageBox.name = "MessageBoxCash_01";
                    break;
                }
            case 50:
                {
                    m_messageBox = ResourceManager.Instance.CreateUI("MessageBoxCash_02");
                    m_messageBox.name = "MessageBoxCash_02";
                    break;
                }
            case 100:
                {
                    m_messageBox = ResourceManager.Instance.CreateUI("MessageBoxCash_03");
                    m_messageBox.name = "MessageBoxCash_03";
                    break;
                }
            case 300:
                {
                    m_messageBox = ResourceManager.Instance.CreateUI("MessageBoxCash_04");
                    m_messageBox.name = "MessageBoxCash_04";
                    break;
                }
            default:
                {
                    return;
                }
        }
    }

    public void DrawBuyCashItemBox()
    {
        if (null != m_messageBox)
        {
            DestroyMessageBox();
        }

        m_messageBox = ResourceManager.Instance.CreateUI("BuyCashItemBox");
        m_messageBox.name = "BuyCashItemBox";
    }

    /// <summary>
    /// Because the receiver is cleared too, later Yes or No calls need a fresh Receiver.
    /// </summary>
    public void DestroyMessageBox()
    {
        GameObject.Destroy(m_messageBox);

        m_messageBox = null;
        m_receiver = null;
    }

    /// <summary>
    /// Points both buttons at the receiver and sets both actions. The Yes parameter is applied only
    /// when non-empty, so the default leaves it unset.
    /// </summary>
    public void SetElement(GameObject receiver, string yes, string no, string yesParameter = "")
    {
        MessageBoxUI messageBoxUI = m_messageBox.GetComponent<MessageBoxUI>();

        if (null == messageBoxUI)
        {
            return;
        }

        m_receiver = receiver;

        messageBoxUI.SetMessageBoxYesTarget(m_receiver.transform);
        messageBoxUI.SetMessageBoxNoTarget(m_receiver.transform);

        messageBoxUI.Yes(yes);
        messageBoxUI.No(no);

        if (0 < yesParameter.Length)
        {
            messageBoxUI.YesParameter(yesParameter);
        }
    }
}
