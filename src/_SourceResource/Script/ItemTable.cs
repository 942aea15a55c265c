/*
 * Maps item rows of an XML table onto ItemProperty objects through XmlSerializer attributes, and
 * ItemTable exposes the base table's DataList as an ItemList element holding Item entries. Each
 * attribute reads or writes one private field, except the four UV attributes, which together fill
 * one Rect.
 */
using System.Xml.Serialization;
using Shared.Table;
using UnityEngine;

[XmlRoot(ElementName = "ItemTable")]
public class ItemProperty : BaseProperty
{
    private ItemAcquireType m_acquireType;
    private ItemType m_itemType;
    private string m_modelPath;
    private string m_uiMaterialPath;
    private string m_materialName;
    /// <summary>
    /// UVX and UVY set the rectangle's minimum edges and UVWidth and UVHeight its maximum edges, so
    /// the stored width is their difference: UVX 0.25 with UVWidth 0.5 gives a Rect from 0.25 to
    /// 0.5, width 0.25. Rect's edge setters keep the opposite edge fixed, so the attribute order
    /// does not change the result.
    /// </summary>
    private Rect m_uv;
    private int m_price;

    [XmlAttribute(AttributeName = "ItemAcquireType")]
    public ItemAcquireType AcquireType
    {
        get { return m_acquireType; }
        set { m_acquireType = value; }
    }

    [XmlAttribute(AttributeName = "ItemType")]
    public ItemType Type
    {
        get { return m_itemType; }
        set { m_itemType = value; }
    }

    [XmlAttribute(AttributeName = "ItemPath")]
    public string ItemPath
    {
        get { return m_modelPath; }
        set { m_modelPath = value; }
    }

    [XmlAttribute(AttributeName = "MaterialName")]
    public string MaterialName
    {
        get { return m_materialName; }
        set { m_materialName = value; }
    }

    [XmlAttribute(AttributeName = "UVX")]
    public float UVX
    {
        get { return m_uv.xMin; }
        set { m_uv.xMin = value; }
    }

    [XmlAttribute(AttributeName = "UVY")]
    public float UVY
    {
        get { return m_uv.yMin; }
        set { m_uv.yMin = value; }
    }

    [XmlAttribute(AttributeName = "UVWidth")]
    public float UVWidth
    {
        get { return m_uv.xMax; }
        set { m_uv.xMax = value; }
    }

    [XmlAttribute(AttributeName = "UVHeight")]
    public float UVHeight
    {
        get { return m_uv.yMax; }
        set { m_uv.yMax = value; }
    }

    [XmlAttribute(AttributeName = "Price")]
    public int Price
    {
        get { return m_price; }
        set { m_price = value; }
    }
}

[XmlRoot(ElementName = "ItemTable")]
public class ItemTable : Table<ItemProperty>
{
    [XmlArray(ElementName = "ItemList")]
    [XmlArrayItem(ElementName = "Item")]
    public ItemProperty[] ItemList
    {
        // XmlSerializer builds the array and passes it through this setter, so the loaded entries
        // land directly in DataList.
        get { return DataList; }
        set { DataList = value; }
    }
}
