/*
 * Checks the inventory reached from the menu by ToMenu: buying locked items with coins, the
 * package that adds the special items and the pet, equipping a part on the model's bones, and the
 * tab that is remembered. Slots are read from the screen text, where each shows the method a tap
 * calls and the item it passes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InventoryTests
{
	// a later run (the story seen): logo -> title -> menu
	internal static string ToMenu()
	{
		TestGame.Boot();
		TestGame.Main.IsStoryScene = true;
		// Logo, title, then menu. Each tap is followed by three seconds for its fade.
		return TestGame.Do("tap Screen", "wait 3", "tap Screen", "wait 3");
	}

	[Fact]
	public void LockedItemsAreBoughtAtTheirPriceAndTooFewCoinsLeadToTheShop()
	{
		ToMenu();
		TestGame.Main.UserCoin = 8;
		string screen = TestGame.Do("tap Inventory", "tap Leg");
		Assert.Contains("Slot1 (AttachItem leg_01), Slot2 (PurchaseItemMessageBox leg_02), Slot3 (PurchaseItemMessageBox leg_03)", screen);
		// Eight coins buy leg_03 and then leg_02 and leave Coin=0, so the two prices add up to
		// eight. leg_04 then shows as the next locked slot.
		screen = TestGame.Do("tap Slot3", "tap Yes", "tap Slot2", "tap Yes");
		Assert.Contains("Coin=0", screen);
		Assert.Contains("Slot2 (AttachItem leg_02), Slot3 (AttachItem leg_03), Slot4 (PurchaseItemMessageBox leg_04)", screen);
		// One of the two bought items has ID 15.
		Assert.Contains(15, TestGame.Main.InventoryItemList);

		// With no coins left, the purchase asks through a two-button box, and that box's Yes opens
		// the cash shop.
		Assert.Contains("box: DoubleButton text_notenoughcoin", TestGame.Do("tap Slot4", "tap Yes"));
		Assert.Contains("scene: GameCashShop", TestGame.Do("tap Yes"));
	}

	[Fact]
	public void ThePackageAddsEverySpecialItemAndThePet()
	{
		ToMenu();
		TestGame.Main.UserCoin = 150;
		Assert.DoesNotContain("pet:", TestGame.Do("tap Inventory"));
		string screen = TestGame.Do("tap Slot6", "tap Yes");
		Assert.Contains("Coin=0", screen);
		Assert.Contains("pet: pet", screen);
		Assert.True(TestGame.Main.IsPet);
		// The 150 coins are spent to the last one, and four IDs are added in this order.
		Assert.Equal(new[] { 6, 12, 18, 24 }, TestGame.Main.InventoryItemList);
	}

	[Fact]
	public void EquippingReplacesThatPartBindsItToTheBonesAndIsWornLater()
	{
		ToMenu();
		TestGame.Main.AddItem(9);
		TestGame.Do("tap Inventory", "tap Hair", "tap Slot1");
		string screen = TestGame.Do("tap Slot3");
		Assert.Contains("wears: model_hair_03", screen);
		// Only the part of the screen after "wears:" is checked, and hair_01 is gone from it.
		Assert.DoesNotContain("hair_01", screen.Split("wears:")[1]);
		Assert.Equal("hair_03", Assert.Single(TestGame.Main.EquipItemList).Name);

		GameObject player = GameObject.Find("GameInventory").GetComponentsInChildren<PartsSystem>()[0].gameObject;
		Transform[] bones = player.GetComponentsInChildren<SkinnedMeshRenderer>()[0].bones;
		Assert.Equal(player.GetComponent<BoneBase>().Bones, bones);
		// The renderer's bones are BoneBase's bones, and all of them lie under the player object.
		Assert.Subset(player.GetComponentsInChildren<Transform>().ToHashSet(), bones.ToHashSet());

		TestGame.Restart();
		Assert.Contains("wears: model_hair_03", TestGame.Do("tap Screen", "wait 3", "tap Screen", "wait 3"));
	}

	[Fact]
	public void ACategoryOpensItsTabAndTheLastTabIsKept()
	{
		ToMenu();
		Assert.Contains("Slot1 (AttachItem body_01)", TestGame.Do("tap Category", "tap Body"));
		// Hair, Back, then Inventory: the inventory reopens on Hair, the tab shown last.
		Assert.Contains("Slot1 (AttachItem hair_01)", TestGame.Do("tap Hair", "tap Back", "tap Inventory"));
	}
}
