/*
 * Component on each message box prefab that holds its two buttons, base frame and image slot.
 * Through it the adapter sets each button's target transform and action name and swaps button
 * images and text from table data. It also routes the item image for reward and purchase boxes
 * through ImageGenerator.
 */
using System;
using Shared.Table;
using UnityEngine;

public class MessageBoxUI : MonoBehaviour 
{
    [SerializeField]
    private MessageBoxType m_buttonType;

    [SerializeField]
    private Button m_messageOkButton;

    [SerializeField]
    private Button m_messageNoButton;

    [SerializeField]
    private GameObject m_baseFrame;

    [SerializeField]
    private Image m_imageReceiver;

    #region public method
    public void SetMessageBoxYesTarget(Transform targetObjectTransform)
    {
        m_messageOkButton.Target = targetObjectTransform;
    }

    public void SetMessageBoxNoTarget(Transform targetObjectTransform)
    {
        m_messageNoButton.Target = targetObjectTransform;
    }

    public void Yes(string name)
    {
        m_messageOkButton.Action = name;
    }

    public void YesParameter(string parameter)
    {
        m_messageOkButton.ActionParameter = parameter;
    }

    /// <summary>
    /// Goes through the adapter so that its stored box and receiver are cleared as well.
    /// </summary>
    public void Destroy()
    {
        MessageBoxAdapter.Instance.DestroyMessageBox();
    }

    public void No(string name)
    {
        m_messageNoButton.Action = name;
    }

    public void DrawTextImage(string key)
    {
        GameObject gameObject = ResourceManager.Instance.CreateUI(key);

        // Reparenting keeps the world position, so the prefab's local position is saved here and
        // restored under the frame.
        Vector3 pos = gameObject.transform.localPosition;

        gameObject.transform.parent = m_baseFrame.transform;
        gameObject.transform.localPosition = pos;
    }

    public void SettingButtonImage(int index)
    {
        MessageBoxProperty boxProperty = Table<MessageBoxProperty>.GetProperty(index);

        // The word None keeps the prefab's own button image; any other name replaces it with a new
        // object centred on the button.
        if (false == boxProperty.YesButtonImageName.Equals("None"))
        {
            GameObject.Destroy(m_messageOkButton.ImageObject);

            GameObject resource = ResourceManager.Instance.CreateUI(boxProperty.YesButtonImageName);

            resource.name = boxProperty.YesButtonImageName;
            resource.transform.parent = m_messageOkButton.transform;
            resource.transform.localPosition = Vector3.zero;
            m_messageOkButton.ImageObject = resource;
            m_messageOkButton.ImageName = resource.name;
        }

        if (false == boxProperty.NoButtonImageName.Equals("None"))
        {
            GameObject.Destroy(m_messageNoButton.ImageObject);

            GameObject resource = ResourceManager.Instance.CreateUI(boxProperty.NoButtonImageName);

            resource.name = boxProperty.NoButtonImageName;
            resource.transform.parent = m_messageNoButton.transform;
            resource.transform.localPosition = Vector3.zero;
            m_messageNoButton.ImageObject = resource;
            m_messageNoButton.ImageName = resource.name;
        }
    }

    public void SetRewardItem(int index)
    {
        // The generator's receiver is set first so that the image change lands in this box.
        ImageGenerator.Instance.Receiver = m_imageReceiver;
        ImageGenerator.Instance.ChangeItemImage(index);
    }

    public void SetPurchaseitem(string name)
    {
        ImageGenerator.Instance.Receiver = m_imageReceiver;
        ImageGenerator.Instance.ChangeItemImage(name);
    }
    #endregion

}
