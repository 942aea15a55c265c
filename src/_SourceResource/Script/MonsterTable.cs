/*
 * Holds monster rows read from XML by XmlSerializer: class, hit points, idle and chase speeds,
 * catch distance, AI type, spawn sound, model name and a per-axis scale. MonsterTable reads a
 * MonsterList element of Monster entries into the base table's DataList.
 */
using System.Xml.Serialization;
using Shared.Table;
using UnityEngine;

[XmlRoot(ElementName = "MonsterTable")]
public class MonsterProperty : BaseProperty
{
    private UnitClass m_class = 0;
	private int m_hp = 0;
	private float m_idleSpeed = 0;
	private float m_chaseSpeed = 0;
	private float m_enemyCatchDistance = 0;
	/// <summary>
	/// Starts at zero on every axis, so a row without ScaleX, ScaleY or ScaleZ yields zero on that
	/// axis rather than 1.
	/// </summary>
	private Vector3 m_scale = new Vector3();
    private AIType m_aiType;

    private string m_spawnSound;
    private string m_modelName;

    [XmlAttribute(AttributeName = "Class")]
    public UnitClass Class
    {
        get { return m_class; }
        set { m_class = value; }
    }

    [XmlAttribute(AttributeName = "Hp")]
    public int HP
    {
        get { return m_hp; }
        set { m_hp = value; }
    }

    [XmlAttribute(AttributeName = "IdleSpeed")]
    public float IdleSpeed
    {
        get { return m_idleSpeed; }
        set { m_idleSpeed = value; }
    }

    [XmlAttribute(AttributeName = "ChaseSpeed")]
    public float ChaseSpeed
    {
        get { return m_chaseSpeed; }
        set { m_chaseSpeed = value; }
    }

    [XmlAttribute(AttributeName = "EnemyCatchDistance")]
    public float EnemyCatchDistance
    {
        get { return m_enemyCatchDistance; }
        set { m_enemyCatchDistance = value; }
    }

    [XmlAttribute(AttributeName = "AIType")]
    public AIType AIType
    {
        get { return m_aiType; }
        set { m_aiType = value; }
    }

    [XmlAttribute(AttributeName = "SpawnSound")]
    public string SpawnSound
    {
        get { return m_spawnSound; }
        set { m_spawnSound = value; }
    }

    [XmlAttribute(AttributeName = "ScaleX")]
    public float ScaleX
    {
        get { return m_scale.x; }
        // Writes straight into the vector's component; this works because m_scale is a field,
        // whereas assigning a component through a property returning a Vector3 would not compile.
        set { m_scale.x = value; }
    }

    [XmlAttribute(AttributeName = "ScaleY")]
    public float ScaleY
    {
        get { return m_scale.y; }
        set { m_scale.y = value; }
    }

    [XmlAttribute(AttributeName = "ScaleZ")]
    public float ScaleZ
    {
        get { return m_scale.z; }
        set { m_scale.z = value; }
    }

    [XmlAttribute(AttributeName = "ModelName")]
    public string ModelName
    {
        get { return m_modelName; }
        set { m_modelName = value; }
    }

    /// <summary>
    /// Has no setter, so XmlSerializer neither reads nor writes it; it is built only from the three
    /// Scale attributes, so ScaleX 1.5, ScaleY 1.5 and ScaleZ 1 give (1.5, 1.5, 1).
    /// </summary>
    public Vector3 Scale
    {
        get { return m_scale; }
    }
}

[XmlRoot(ElementName = "MonsterTable")]
public class MonsterTable : Table<MonsterProperty>
{
    [XmlArray(ElementName = "MonsterList")]
    [XmlArrayItem(ElementName = "Monster")]
    public MonsterProperty[] ItemList
    {
        get { return DataList; }
        set { DataList = value; }
    }
}
