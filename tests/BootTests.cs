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
		Assert.Equal("hair_01", Table<ItemProperty>.GetProperty(7).Name);
		Assert.True(File.Exists(Path.Combine(TestGame.Folder, "data.bin")));
	}
}
