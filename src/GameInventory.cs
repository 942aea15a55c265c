/*
 * Shows the item inventory one item-type tab at a time. It lets the player equip owned items on
 * the preview model and buy locked ones with coins. Start restores the saved tab, fills the slots
 * with that type's table items in ID order, then marks each slot as unlocked or locked against
 * m_main.InventoryItemList. Slot buttons call AttachItem or PurchaseItemMessageBox by name,
 * passing the item name. Purchases go through a confirmation box to PurchaseItem, which deducts
 * coins, records ownership, saves and refreshes the view, and equip choices and the tab are
 * written back to m_main.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shared.Table;


/// <summary>
/// Per-slot scene references set in the inspector. ItemID and ItemName are filled at runtime with
/// whichever item the current tab places in the slot.
/// </summary>
[Serializable]
public class SlotInfo
{
    public Button button;
    public GameObject itemImageObject;
    public GameObject closeImageObject;
    int itemID;
    string itemName = string.Empty;

    public int ItemID
    {
        get { return itemID; }
        set { itemID = value; }
    }

    public string ItemName
    {
        get { return itemName; }
        set { itemName = value; }
    }
}

public class GameInventory : Scene
{
    [SerializeField] private GameObject m_player;
    [SerializeField] private GameObject m_pet;
    [SerializeField] private TextMesh m_coin = null;
    [SerializeField] List<SlotInfo> m_slotList = new List<SlotInfo>();
    List<ItemElement> m_equipItems = new List<ItemElement>();
    /// <summary>
    /// Start overwrites this from m_main.SlotTab, so the initial value only holds before then.
    /// </summary>
    ItemType m_tabType = ItemType.Accessory;

    public GameInventory()
    {
    }

    public override void Awake()
    {
        base.Awake();

        m_main.CurrentScene = this;
        // Recording this scene's name lets the cash shop's back button return here.
        m_main.PrevSceneName = gameObject.name;
    }

    private void Start()
    {
        // The tab must be set before the slots are drawn, because both the drawing and the locking
        // depend on it.
        m_tabType = m_main.SlotTab;
        ChangeCurrentSlotTab();

        m_equipItems = m_main.EquipItemList;
        m_player.GetComponent<PartsSystem>().AttachEquipItem(m_player, m_equipItems);

        SoundManager.Instance.PlayMusic("bgm_title");

        UpdatePet();
        UpdateCoin();
    }

    private void ChangeCurrentSlotTab()
    {
        DrawSlotItemImage();
        UpdateSlot();
    }

    /// <summary>
    /// Scans the item table from ID 1 upward and stops at the first ID with no entry. Items of the
    /// current tab type fill slots in order: if IDs 4 and 5 are the only accessories, accessory
    /// slots 0 and 1 get them. m_slotList needs at least as many entries as there are items of the
    /// tab type.
    /// </summary>
    private void DrawSlotItemImage()
    {
        int i = 0;
        int j = 0;

        while (true)
        {
            ++i;
            ItemProperty property = Shared.Table.Table<ItemProperty>.GetProperty(i);

            if (property == null)
                break;

            if (property.Type != m_tabType)
                continue;

            ImageGenerator.Instance.Receiver = m_slotList[j].itemImageObject.GetComponent<Image>();
            ImageGenerator.Instance.ChangeItemImage(property.Name);

            m_slotList[j].ItemID = property.ID;
            m_slotList[j].ItemName = property.Name;

            ++j;
        }
    }

    private void UpdateSlot()
    {
        // A slot is unlocked when its item is owned or has the Provide acquire type. Anything else
        // is locked and offers a purchase instead. This branch looks the item up by name, while
        // drawing used the ID.
        List<int> itemList = m_main.InventoryItemList;

        foreach (SlotInfo slot in m_slotList)
        {
            if (itemList.Contains(slot.ItemID))
            {
                SetSlotInfo(slot);
            }
            else
            {
                ItemProperty iProperty = Shared.Table.Table<ItemProperty>.GetProperty(slot.ItemName);

                if (iProperty != null && iProperty.AcquireType == ItemAcquireType.Provide)
                {
                    SetSlotInfo(slot);
                }
                else
                {
                    SetSlotInfo(slot, slot.ItemName);
                }
            }
        }
    }

    /// <summary>
    /// Unlocked slot: hides the lock image and makes the button equip the item by name, using the
    /// equip sound.
    /// </summary>
    private void SetSlotInfo(SlotInfo element)
    {
        element.closeImageObject.active = false;
        element.button.ImageObject = element.itemImageObject;
        element.button.Action = "AttachItem";
        element.button.ActionParameter = element.ItemName;
        element.button.m_sound = "item_equip";
    }

    /// <summary>
    /// Locked slot: shows the lock image and makes the button open the purchase box for the given
    /// item name.
    /// </summary>
    private void SetSlotInfo(SlotInfo element, string name)
    {
        element.closeImageObject.active = true;
        element.button.ImageObject = element.closeImageObject;
        element.button.Action = "PurchaseItemMessageBox";
        element.button.ActionParameter = name;
        element.button.m_sound = "buttonclick";
    }

    private void GoToMenu()
    {
        m_main.PrevSceneName = gameObject.name;

        m_main.SetChangeScene("GameMenu");
    }

    private void SendPlayMessageBox()
    {
        MessageBox.Instance.Send("GamePlay", gameObject);
    }

    private void Play()
    {
        DestroyMessageBox();

        m_main.PlayMode = GamePlayMode.Basic;
        m_main.SetChangeScene(GlobalFunction.Instance.GetRandomPlayerScene());
    }

    /// <summary>
    /// Only one item per ItemType is worn: an existing entry of the same type is renamed, otherwise
    /// a new entry is added. Choosing the item already worn returns before touching the model or
    /// the list, and unknown names are ignored. In both update cases the list is assigned back to
    /// m_main.EquipItemList so its setter receives the change.
    /// </summary>
    private void AttachItem(string itemName)
    {
        PartsSystem parts = m_player.GetComponent<PartsSystem>();
        ItemProperty iProperty = Shared.Table.Table<ItemProperty>.GetProperty(itemName);

        if (iProperty == null)
            return;

        List<ItemElement> items = m_main.EquipItemList;
        ItemElement element = items.Find(delegate(ItemElement rhs)
        {
            return rhs.ItemType == iProperty.Type;
        });

        if (element != null && element.Name.Equals(itemName))
            return;

        parts.AttachItem(iProperty.Type.ToString(), itemName);

        if (element == null)
        {
            ItemElement item = new ItemElement();
            item.ItemType = iProperty.Type;
            item.Name = itemName;

            items.Add(item);
            m_main.EquipItemList = items;
        }
        else
        {
            element.Name = itemName;
            m_main.EquipItemList = items;
        }
    }

    private void PurchaseItemMessageBox(string itemName)
    {
        ItemProperty iProperty = Shared.Table.Table<ItemProperty>.GetProperty(itemName);

        if (iProperty == null)
            return;

        // If the adapter declines to show the box, no handlers are wired. Otherwise PurchaseItem
        // and DestroyMessageBox are registered as the handlers, with the item name as the
        // parameter.
        if (!MessageBoxAdapter.Instance.SetPurchaseItemMessageBox(itemName, iProperty.Price))
            return;
        
        MessageBoxAdapter.Instance.SetElement(gameObject, "PurchaseItem", "DestroyMessageBox", itemName);
    }

    private void PurchaseItem(string name)
    {
        DestroyMessageBox();

        ItemProperty iProperty = Shared.Table.Table<ItemProperty>.GetProperty(name);

        if (iProperty == null)
            return;

        // Refuses when the balance is zero or would go negative. With 50 coins, an 80-coin item
        // gives -30 and is refused, while a 50-coin item leaves 0 and is allowed. At a balance of
        // zero even a free item is refused. The refusal box offers GoToCashShop.
        if (m_main.UserCoin == 0 || m_main.UserCoin - iProperty.Price < 0)
        {
            MessageBoxAdapter.Instance.SetMessage("NotEnoughCoin");
            MessageBoxAdapter.Instance.Receiver = gameObject;
            MessageBoxAdapter.Instance.Yes = "GoToCashShop";
            return;
        }

        m_main.UserCoin = m_main.UserCoin - iProperty.Price;

        // A Store item adds only itself. A Special purchase grants every Special item in the
        // table, scanning IDs from 1 to the first gap, and turns the pet on.
        if (iProperty.AcquireType == ItemAcquireType.Store)
        {
            m_main.AddItem(iProperty.ID);
        }
        else if (iProperty.AcquireType == ItemAcquireType.Special)
        {
            int i = 1;

            while (true)
            {
                ItemProperty property = Shared.Table.Table<ItemProperty>.GetProperty(i);

                if (property == null)
                    break;

                if (property.AcquireType == ItemAcquireType.Special)
                    m_main.AddItem(property.ID);

                ++i;
            }

            m_main.IsPet = true;
            UpdatePet();
        }

        // User data is saved before the slot and coin displays refresh.
        m_main.SaveUserData();

        UpdateSlot();
        UpdateCoin();
    }

    /// <summary>
    /// Choosing the current tab returns without redrawing. An unrecognized name leaves the tab
    /// unchanged but still stores it and redraws. The stored SlotTab is what Start restores on the
    /// next visit.
    /// </summary>
    private void ChangeTab(string name)
    {
        switch (name)
        {
            case "Accessory":
                if (m_tabType == ItemType.Accessory)
                    return;

                m_tabType = ItemType.Accessory;
                break;

            case "Hair":
                if (m_tabType == ItemType.Hair)
                    return;

                m_tabType = ItemType.Hair;
                break;

            case "Body":
                if (m_tabType == ItemType.Body)
                    return;

                m_tabType = ItemType.Body;
                break;

            case "Leg":
                if (m_tabType == ItemType.Leg)
                    return;

                m_tabType = ItemType.Leg;
                break;
        }

        m_main.SlotTab = m_tabType;
        ChangeCurrentSlotTab();
    }

    private void GoToZoomScene()
    {
        m_main.SetChangeScene("GameZoom");
    }

    private void UpdatePet()
    {
        if (m_main.IsPet)
        {
            m_pet.SetActiveRecursively(true);
        }
        else
        {
            m_pet.SetActiveRecursively(false);
        }
    }

    private void DestroyMessageBox()
    {
        MessageBoxAdapter.Instance.DestroyMessageBox();
    }

    private void GoToCashShop()
    {
        m_main.SetChangeScene("GameCashShop");
    }

    private void UpdateCoin()
    {
        m_coin.text = m_main.UserCoin.ToString();
    }
}
