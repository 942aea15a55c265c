/*
 * Checks through text commands that coins are credited only after InAppBilling answers paid, and
 * that a recorded purchase file is credited at start once the saved user data requests it.
 */
using System.IO;
using Xunit;

public class StoreTests
{
	[Fact]
	public void ACoinPackIsBoughtOnlyWhenTheStoreAnswersPaid()
	{
		InventoryTests.ToMenu();
		TestGame.Do("tap Inventory", "tap Shop");
		Assert.Contains("box: MessageBoxCash_02", TestGame.Do("tap Coin70"));
		// Without PayNext set, the purchase fails and no coins are added.
		Assert.Contains("box: SingleButton text_purchasefailed", TestGame.Do("tap Yes"));
		Assert.Equal(0, TestGame.Main.UserCoin);

		InAppBilling.PayNext = true;
		// The first tap Yes closes the failure box before the pack is bought again.
		Assert.Contains("box: SingleButton text_purchasecompleted", TestGame.Do("tap Yes", "tap Coin70", "tap Yes"));
		Assert.Contains("Coin=70", TestGame.Do("tap Yes", "tap Back"));
		// Restart rereads the same folder, so 70 coins proves the purchase was saved.
		TestGame.Restart();
		Assert.Equal(70, TestGame.Main.UserCoin);
	}

	[Fact]
	public void APurchaseTheStoreRecordedWhileAwayIsCreditedAtTheNextStart()
	{
		TestGame.Boot();
		File.WriteAllText(Main.GetAndroidInAppDataFileName(), "zombiesloli.30coin\n");
		TestGame.Restart();
		// The file alone credits nothing until IsRequestCashItem is saved.
		Assert.Equal(0, TestGame.Main.UserCoin);

		UserData.Instance.IsRequestCashItem = true;
		TestGame.Main.SaveUserData();
		TestGame.Restart();
		Assert.Equal(30, TestGame.Main.UserCoin);
		Assert.False(File.Exists(Main.GetAndroidInAppDataFileName()));
	}
}
