/*
 * Holds the player's saved progress as a replaceable singleton: story and tutorial flags, pet and
 * paid-item purchases, best time, coins, owned item IDs and equipped items. XmlSerializer writes
 * and reads it through its public properties under the "UserData" root. CheckUserInventory grants
 * every item the item table marks as provided, and ClearUserData resets most progress.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using Shared.Table;


[XmlRootAttribute("UserData")]
[System.Serializable]

public class UserData
{
	//ユーザーストーリー表示
	private bool m_isStoryScene;

	//ペットが買われたか
    private bool m_isPet;

	//チュートリアルモードが解放されたか
	private bool m_isTutorial;
	
	/// <summary>
	/// Stored under the "TutorialCoin" element.
	/// </summary>
	private bool m_isTutorialCoin;

	//課金アイテムを購入したか
	private bool m_isRequestCashItem;

	//ユーザーのベストタイム
    private float m_bestTime;

	//ユーザーが持っているコイン
	private int m_coin;

    private List<int> m_inventoryItemList = new List<int>();
    private List<ItemElement> m_equipItemList = new List<ItemElement>();
    private static UserData m_uniqueInstance;

#region static
    //シングルトン
    private UserData() { }
    public static UserData Instance
    {
        get
        {
            if (m_uniqueInstance == null)
            {
                m_uniqueInstance = new UserData();
            }
            return m_uniqueInstance;
        }

        // Lets the loader swap in the deserialized object, so references held to an earlier
        // Instance do not see later changes.
        set
        {
            m_uniqueInstance = value;
        }
    }

#endregion

	[XmlElement("StoryScene")]
	public bool IsStoryScene
	{
		get{ return m_isStoryScene;}
		set{m_isStoryScene = value;}
	}

	[XmlElement("Pet")]
    public bool IsPet
    {
        get{ return m_isPet;}
        set { m_isPet = value; }
    }

	[XmlElement("Tutorial")]
    public bool IsTutorial
    {
		get { return m_isTutorial; }
		set { m_isTutorial = value; }
    }

	[XmlElement("TutorialCoin")]
	public bool IsTutorialCoin
	{
		get { return m_isTutorialCoin; }
		set { m_isTutorialCoin = value; }
	}

	[XmlElement("RequestCashItem")]
	public bool IsRequestCashItem
	{
		get { return m_isRequestCashItem; }
		set { m_isRequestCashItem = value; }
	}

    [XmlElement("BestTime")]
    public float BestTime 
    {
        get { return m_bestTime; }
        set { m_bestTime = value; }
    }

    [XmlElement("Coin")]
    public int Coin
    {
        get { return m_coin; }
        set { m_coin = value; }
    }

	/// <summary>
	/// Each ID is written as an Item element inside InventoryItemList.
	/// </summary>
	[XmlArray("InventoryItemList")]
    [XmlArrayItem("Item")]
    public List<int> InventoryItemList
	{
		get{return m_inventoryItemList;}
        set { m_inventoryItemList = value; }
    }

    [XmlArray("EquipItemList")]
    [XmlArrayItem("Item")]
    public List<ItemElement> EquipItemInfo
    {

        get { return m_equipItemList; }
        set { m_equipItemList = value; }
    }

    public void CheckUserInventory()
    {
        int count = 0;

        // Walks item IDs from 1 upward and stops at the first ID the table has no entry for, so
        // IDs after a gap are never checked.
        while (true)
        {
            count++;
            ItemProperty itemData = Table<ItemProperty>.GetProperty(count);
            
            //該当するアイテムがない
            if (null == itemData)
            {
                break;
            }

            //いくつか購入済み判定
            if (ItemAcquireType.Provide == itemData.AcquireType)
            {
                // Contains keeps a provided item from being added twice on repeated calls.
                if(!m_inventoryItemList.Contains(itemData.ID))
                    m_inventoryItemList.Add(itemData.ID);
            }
        }
    }

    //ユーザーデータをクリアする
    public void ClearUserData()
    {
        // The story, tutorial and tutorial-coin flags are kept; everything else returns to zero,
        // false or empty.
        m_bestTime = 0;
        m_inventoryItemList.Clear();
        m_equipItemList.Clear();
        m_isPet = false;
        m_coin = 0;
		m_isRequestCashItem = false;
    }

}
