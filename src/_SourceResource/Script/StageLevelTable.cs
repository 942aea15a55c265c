/*
 * Maps stage level rows from XML onto StageLevelProperty: timings, unit counts, reward coins,
 * lives and three fixed-size arrays that are filled one attribute per element. StageLevelTable
 * reads a StageLevelList element of Stage entries into the base table's DataList. Any attribute
 * absent from a row leaves its field or array slot at zero.
 */
using System.Xml.Serialization;
using Shared.Table;

[XmlRoot(ElementName = "StageLevelTable")]
public class StageLevelProperty : BaseProperty
{
    private float m_queenSpawnTime;
    private float m_gamePlayTime;
    private int m_unitCount;
    private int m_rewardCoin;
    private int m_life;

    /// <summary>
    /// Sized to match the attribute properties below: Npc0 to Npc9 and Percent0 to Percent9 cover
    /// indices 0 to 9, so adding an eleventh attribute needs a larger array or its setter throws
    /// IndexOutOfRangeException.
    /// </summary>
    private int[] m_npc = new int[10];
    private int[] m_percent = new int[10];
    /// <summary>
    /// AddUnit1 to AddUnit3 are numbered from one but store at indices 0 to 2, so AddUnit1 is
    /// m_addUnit[0].
    /// </summary>
    private int[] m_addUnit = new int[3];

    /// <summary>
    /// Each numbered attribute reads and writes one slot of m_npc; the array comes from the field
    /// initializer, which runs in the constructor before XmlSerializer calls any setter.
    /// </summary>
    [XmlAttribute(AttributeName = "Npc0")]
    public int Npc0
    {
        get { return m_npc[0]; }
        set { m_npc[0] = value; }
    }
    [XmlAttribute(AttributeName = "Npc1")]
    public int Npc1
    {
        get { return m_npc[1]; }
        set { m_npc[1] = value; }
    }
    [XmlAttribute(AttributeName = "Npc2")]
    public int Npc2
    {
        get { return m_npc[2]; }
        set { m_npc[2] = value; }
    }
    [XmlAttribute(AttributeName = "Npc3")]
    public int Npc3
    {
        get { return m_npc[3]; }
        set { m_npc[3] = value; }
    }
    [XmlAttribute(AttributeName = "Npc4")]
    public int Npc4
    {
        get { return m_npc[4]; }
        set { m_npc[4] = value; }
    }
    [XmlAttribute(AttributeName = "Npc5")]
    public int Npc5
    {
        get { return m_npc[5]; }
        set { m_npc[5] = value; }
    }
    [XmlAttribute(AttributeName = "Npc6")]
    public int Npc6
    {
        get { return m_npc[6]; }
        set { m_npc[6] = value; }
    }
    [XmlAttribute(AttributeName = "Npc7")]
    public int Npc7
    {
        get { return m_npc[7]; }
        set { m_npc[7] = value; }
    }
    [XmlAttribute(AttributeName = "Npc8")]
    public int Npc8
    {
        get { return m_npc[8]; }
        set { m_npc[8] = value; }
    }
    [XmlAttribute(AttributeName = "Npc9")]
    public int Npc9
    {
        get { return m_npc[9]; }
        set { m_npc[9] = value; }
    }

    /// <summary>
    /// Percent attributes use the same numbering as the Npc attributes, so PercentN and NpcN each
    /// sit in slot N of their own arrays.
    /// </summary>
    [XmlAttribute(AttributeName = "Percent0")]
    public int Percent0
    {
        get { return m_percent[0]; }
        set { m_percent[0] = value; }
    }
    [XmlAttribute(AttributeName = "Percent1")]
    public int Percent1
    {
        get { return m_percent[1]; }
        set { m_percent[1] = value; }
    }
    [XmlAttribute(AttributeName = "Percent2")]
    public int Percent2
    {
        get { return m_percent[2]; }
        set { m_percent[2] = value; }
    }
    [XmlAttribute(AttributeName = "Percent3")]
    public int Percent3
    {
        get { return m_percent[3]; }
        set { m_percent[3] = value; }
    }
    [XmlAttribute(AttributeName = "Percent4")]
    public int Percent4
    {
        get { return m_percent[4]; }
        set { m_percent[4] = value; }
    }
    [XmlAttribute(AttributeName = "Percent5")]
    public int Percent5
    {
        get { return m_percent[5]; }
        set { m_percent[5] = value; }
    }
    [XmlAttribute(AttributeName = "Percent6")]
    public int Percent6
    {
        get { return m_percent[6]; }
        set { m_percent[6] = value; }
    }
    [XmlAttribute(AttributeName = "Percent7")]
    public int Percent7
    {
        get { return m_percent[7]; }
        set { m_percent[7] = value; }
    }
    [XmlAttribute(AttributeName = "Percent8")]
    public int Percent8
    {
        get { return m_percent[8]; }
        set { m_percent[8] = value; }
    }
    [XmlAttribute(AttributeName = "Percent9")]
    public int Percent9
    {
        get { return m_percent[9]; }
        set { m_percent[9] = value; }
    }

    /// <summary>
    /// QueenSpawnTime and PlayTime are read as floats; no unit is fixed by this class.
    /// </summary>
    [XmlAttribute(AttributeName = "QueenSpawnTime")]
    public float QueenSpawnTime
    {
        get { return m_queenSpawnTime; }
        set { m_queenSpawnTime = value; }
    }

    [XmlAttribute(AttributeName = "PlayTime")]
    public float PlayTime
    {
        get { return m_gamePlayTime; }
        set { m_gamePlayTime = value; }
    }

    [XmlAttribute(AttributeName = "UnitCount")]
    public int UnitCount
    {
        get { return m_unitCount; }
        set { m_unitCount = value; }
    }

    [XmlAttribute(AttributeName = "AddUnit1")]
    public int AddUnit1
    {
        get { return m_addUnit[0]; }
        set { m_addUnit[0] = value; }
    }

    [XmlAttribute(AttributeName = "AddUnit2")]
    public int AddUnit2
    {
        get { return m_addUnit[1]; }
        set { m_addUnit[1] = value; }
    }

    [XmlAttribute(AttributeName = "AddUnit3")]
    public int AddUnit3
    {
        get { return m_addUnit[2]; }
        set { m_addUnit[2] = value; }
    }

    [XmlAttribute(AttributeName = "RewardCoin")]
    public int RewardCoin
    {
        get { return m_rewardCoin; }
        set { m_rewardCoin = value; }
    }

    [XmlAttribute(AttributeName = "Life")]
    public int Life
    {
        get { return m_life; }
        set { m_life = value; }
    }
}

[XmlRoot(ElementName = "StageLevelTable")]
public class StageLevelTable : Table<StageLevelProperty>
{
    [XmlArray(ElementName = "StageLevelList")]
    [XmlArrayItem(ElementName = "Stage")]
    public StageLevelProperty[] ItemList
    {
        // As in the other tables, the array XmlSerializer builds is stored straight into DataList
        // through this setter.
        get { return DataList; }
        set { DataList = value; }
    }
}
