/*
 * Describes message box rows read from XML: each entry gives a box type and the names of its yes
 * button, no button and text images, and MessageBoxTable stores the entries in the base table's
 * DataList.
 */
using System.Xml.Serialization;
using Shared.Table;

[XmlRoot(ElementName = "MessageBoxTable")]
public class MessageBoxProperty : BaseProperty
{
    private MessageBoxType messageBoxType;
    private string yesImageName;
    private string noImageName;
    private string textImageName;

    [XmlAttribute(AttributeName = "Type")]
    public MessageBoxType MessageBoxType
    {
        get { return messageBoxType; }
        set { messageBoxType = value; }
    }

    [XmlAttribute(AttributeName = "YesButtonImage")]
    public string YesButtonImageName
    {
        get { return yesImageName; }
        set { yesImageName = value; }
    }

    [XmlAttribute(AttributeName = "NoButtonImage")]
    public string NoButtonImageName
    {
        get { return noImageName; }
        set { noImageName = value; }
    }

    [XmlAttribute(AttributeName = "TextImageBox")]
    public string TextImageName
    {
        get { return textImageName; }
        set { textImageName = value; }
    }
}

[XmlRoot(ElementName = "MessageBoxTable")]
public class MessageBoxTable : Table<MessageBoxProperty>
{
    [XmlArray(ElementName = "MessageBoxList")]
    [XmlArrayItem(ElementName = "MessageBox")]
    public MessageBoxProperty[] MapList
    {
        get { return DataList; }
        set { DataList = value; }
    }
}
