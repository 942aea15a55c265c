/*
 * Maps stage rows from XML onto StageProperty: background music for play, opening and ending, a
 * monster cap, and a reward item with its type. StageTable reads a StageList element of Stage
 * entries into the base table's DataList through the MapList property.
 */
using System.Xml.Serialization;
using Shared.Table;

[XmlRoot(ElementName = "StageTable")]
public class StageProperty : BaseProperty
{
    /// <summary>
    /// The string fields start as string.Empty, so a row that omits BGM, OpeningBGM, EndingBGM or
    /// RewardItem gives an empty string rather than null; the int and enum fields keep their zero
    /// value.
    /// </summary>
    private string m_BGM = string.Empty;
    private string m_openingBGM = string.Empty;
    private string m_endingBGM = string.Empty;

    private int m_maxMonsterCount;
    private ItemType m_rewardItemType;

    private string m_rewardItem =string.Empty;

    [XmlAttribute(AttributeName = "BGM")]
    public string BGM
    {
        get { return m_BGM; }
        set { m_BGM = value; }
    }

    [XmlAttribute(AttributeName = "MaxMonsterCount")]
    public int MaxMonsterCount
    {
        get { return m_maxMonsterCount; }
        set { m_maxMonsterCount = value; }
    }

    [XmlAttribute(AttributeName = "OpeningBGM")]
    public string OpeningBGM
    {
        get { return m_openingBGM; }
        set { m_openingBGM = value; }
    }

    [XmlAttribute(AttributeName = "EndingBGM")]
    public string EndingBGM
    {
        get { return m_endingBGM; }
        set { m_endingBGM = value; }
    }

    [XmlAttribute(AttributeName = "RewardItemType")]
    public ItemType RewardItemType
    {
        get { return m_rewardItemType; }
        set { m_rewardItemType = value; }
    }

    [XmlAttribute(AttributeName = "RewardItem")]
    public string RewardItem
    {
        get { return m_rewardItem;}
        set{m_rewardItem = value;}
    }
}

[XmlRoot(ElementName = "StageTable")]
public class StageTable : Table<StageProperty>
{
    [XmlArray(ElementName = "StageList")]
    [XmlArrayItem(ElementName = "Stage")]
    public StageProperty[] MapList
    {
        get { return DataList; }
        set { DataList = value; }
    }
}
