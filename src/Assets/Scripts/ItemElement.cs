/*
 * Plain data holder pairing an item name with its ItemType, defaulting to an empty name and the
 * type's default value.
 */
using UnityEngine;

public class ItemElement
{
    private ItemType m_itemType = default(ItemType);

    private string m_name = string.Empty;
    public string Name
    {
        get { return m_name; }
        set { m_name = value; }
    }

    public ItemType ItemType
    {
        get { return m_itemType; }
        set { m_itemType = value; }
    }
};
