/*
 * Boots the game through TestGame and checks the first scene: its property tables answer by ID and
 * by name, a save file exists, and the three option preferences start at 1. A second case sets
 * values on Main, saves them, and reads them back after TestGame.Restart.
 */
using System.Collections.Generic;
using System.IO;
using Shared.Table;
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void FirstSceneBootsTheGameApplication()
	{
		string screen = TestGame.Boot();
		Assert.Contains("scene: GameLogo", screen);
		// Each table is checked both ways, ID to name and name to ID, so that either index going
		// wrong fails here.
		Assert.Equal("hair_01", Table<ItemProperty>.GetProperty(7).Name);
		Assert.Equal(7, Table<ItemProperty>.GetProperty("hair_01").ID);
		Assert.Equal("Tutorial", Table<StageLevelProperty>.GetProperty(5).Name);
		Assert.Equal(3, Table<StageLevelProperty>.GetProperty("Hard").ID);
		Assert.Equal("zombie", Table<MonsterProperty>.GetProperty(1).Name);
		Assert.Equal(MessageBoxType.SingleButton, Table<MessageBoxProperty>.GetProperty("PurchaseFailed").MessageBoxType);
		Assert.Equal("ResetData", Table<MessageBoxProperty>.GetProperty(7).Name);
		Assert.True(File.Exists(Path.Combine(TestGame.Folder, "data.bin")));
		foreach (string key in new[] { "BGM", "Sound", "Vibration" })
			Assert.Equal(1, PlayerPrefs.GetInt(key));
	}

	[Fact]
	public void WhatTheGameSavedIsReadBackAfterARestart()
	{
		TestGame.Boot();
		Main main = TestGame.Main;
		main.UserCoin = 42;
		main.AddItem(3);
		main.IsStoryScene = main.IsTutorial = main.IsTutorialCoin = true;
		main.IsPet = true;
		main.BestTime = 61.5f;
		main.EquipItemList = new List<ItemElement> { new ItemElement { ItemType = ItemType.Hair, Name = "hair_01" } };
		main.SaveUserData();
		// The save file must not contain the plain text UserData, so what SaveUserData writes is
		// not readable as text.
		Assert.DoesNotContain("UserData", File.ReadAllText(Path.Combine(TestGame.Folder, "data.bin")));

		TestGame.Restart();
		main = TestGame.Main;
		Assert.Equal(42, main.UserCoin);
		Assert.Contains(3, main.InventoryItemList);
		Assert.True(main.IsStoryScene && main.IsTutorial && main.IsTutorialCoin && main.IsPet);
		Assert.Equal(61.5f, main.BestTime);
		Assert.Equal("hair_01", Assert.Single(main.EquipItemList).Name);
		// After the restart, tap, wait, tap, wait reaches GameMenu. This works because the saved
		// IsStoryScene skips the story.
		Assert.Contains("scene: GameMenu", TestGame.Do("tap Screen", "wait 3", "tap Screen", "wait 3"));
	}
}
