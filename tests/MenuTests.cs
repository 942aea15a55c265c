/*
 * Walks the menu scenes from the logo and checks each one. It covers the title and its one-time
 * story, the story slides, the menu, and options with saved check boxes and data reset. It also
 * covers mode select, the quit, pause and fail boxes, message box wiring, music and effects, and
 * fades, sky scroll, HUD scale and slot images. Boot and Menu bring a player who has seen the
 * story to the menu. Find reads a component off an object by its name, and Alpha reads an Image's
 * colour alpha. InputTests reuses Boot, Menu and Find.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests
{
	// a player who saw the story
	internal static Main Boot()
	{
		TestGame.Boot();
		TestGame.Main.IsStoryScene = true;
		// With IsStoryScene set, the title leads to the menu rather than to the story.
		return TestGame.Main;
	}

	// logo, "coming soon", title, its fade: the menu (the story on the first run)
	internal static string Menu()
	{
		return TestGame.Do("tap Screen", "tap Screen", "tap Screen", "wait 2");
	}

	internal static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	[Fact]
	public void LogoFadesToTheTitleWhoseTapShowsTheStoryOnceThenTheMenu()
	{
		Assert.Contains("fades: Logo", TestGame.Boot());
		// untouched, the logo's fade starts "coming soon", whose end opens the title
		Assert.Contains("fades: CommingSoon", TestGame.Do("wait 2"));
		Assert.Contains("scene: GameTitle", TestGame.Do("wait 2"));
		// Tapping the title starts a fade whose object name ends in FadeIn, before the scene
		// changes.
		Assert.Matches("scene: GameTitle(.|\n)*fades: .*FadeIn", TestGame.Do("tap Screen"));
		Assert.Contains("scene: GameStoryScene", TestGame.Do("wait 2"));
		// The restart keeps the story as seen, so the taps go logo, coming soon, title, then menu.
		TestGame.Restart();
		Assert.Contains("fades: CommingSoon", TestGame.Do("tap Screen"));
		Assert.Contains("scene: GameTitle", TestGame.Do("tap Screen"));
		Assert.Contains("scene: GameMenu", TestGame.Do("tap Screen", "wait 2"));
	}

	[Fact]
	public void StorySlidesCutByCutAndItsLastLeadsToTheTutorialOnceThenToTheMenu()
	{
		TestGame.Boot();
		Menu();
		Transform cuts = GameObject.Find("Cuts").transform;
		// past the last cut a drag does nothing; only there the Next button shows
		string screen = TestGame.Do("drag Story -300 0", "drag Story -300 0", "drag Story -300 0");
		// After three drags the cuts rest at x -2000, and Next is among the controls.
		Assert.Equal(-2000f, cuts.localPosition.x);
		Assert.Contains("controls: Story, Next", screen);
		// A drag back the other way hides Next again.
		Assert.DoesNotContain("Next", TestGame.Do("drag Story 300 0"));
		Assert.Contains("scene: GamePlay", TestGame.Do("drag Story -300 0", "tap Next"));
		// On the first run, the story's Next leads into the tutorial.
		Assert.Equal(GamePlayMode.Tutorial, TestGame.Main.PlayMode);
		TestGame.Restart();
		Assert.True(TestGame.Main.IsTutorial);
		Menu();
		// With IsTutorial saved, Next from the story goes to the menu instead.
		Assert.Contains("scene: GameMenu", TestGame.Do("tap Story", "drag Story -300 0", "drag Story -300 0", "tap Next"));
	}

	[Fact]
	public void MenuShowsTheBestTimeThePlayerEmotesEvery8sAndItsButtonsLeadOn()
	{
		Main main = Boot();
		main.BestTime = 83.25f;
		// 83.25 s shows as 01:23 and .2: minutes and whole seconds, then tenths.
		Assert.Contains("texts: BestTime=01:23, MilliSecond=.2", Menu());
		StateManager player = Find<StateManager>("girl(Clone)");
		System.Func<string, UnitState> after = wait => { TestGame.Do(wait); return player.UnitState; };
		// Counted from the menu's start, the player shows Emotion at 4 s, Idle at 7 s and Emotion
		// again at 12 s.
		Assert.Equal(new[] { UnitState.Emotion, UnitState.Idle, UnitState.Emotion }, new[] { after("wait 4"), after("wait 3"), after("wait 5") });
		// The HomePage tap appears only as an OpenURL line in the log.
		Assert.Contains("log: OpenURL http://www.facebook.com/samplegamepage", TestGame.Do("tap HomePage"));
		Assert.Contains("scene: GameModeSelect", TestGame.Do("tap Play"));
		Assert.Contains("scene: GameOption", TestGame.Do("tap Back", "tap Option"));
		Assert.Contains("scene: GameInventory", TestGame.Do("tap Back", "tap Inventory"));
		// Back from the menu returns to the title.
		Assert.Contains("scene: GameTitle", TestGame.Do("tap Back", "tap Back"));
		Assert.Contains("scene: GameStoryScene", TestGame.Do("tap Screen", "wait 2", "tap Story"));
	}

	[Fact]
	public void OptionsSaveTheirCheckBoxesAndResetDataAsksThenClearsTheSave()
	{
		Main main = Boot();
		main.UserCoin = 40;
		main.AddItem(3);
		main.IsPet = true;
		main.BestTime = 50f;
		Menu();
		// All three boxes start checked, and the title music carries into the options.
		Assert.Matches("BGM \\[x\\], Sound \\[x\\], Vibration \\[x\\](.|\n)*music: bgm_title", TestGame.Do("tap Option"));
		Assert.True(GameObject.Find("BGM").transform.GetChild(1).renderer.enabled);
		Assert.DoesNotContain("music:", TestGame.Do("tap BGM", "tap Sound", "tap Vibration"));
		// Each uncheck writes 0 to its preference at once.
		Assert.Equal(0, PlayerPrefs.GetInt("BGM") + PlayerPrefs.GetInt("Sound") + PlayerPrefs.GetInt("Vibration"));
		Assert.Contains("scene: GameCredits", TestGame.Do("tap Credits"));
		Assert.Contains("BGM [ ], Sound [ ], Vibration [ ]", TestGame.Do("tap Back"));
		Assert.Contains("music: bgm_title", TestGame.Do("tap BGM"));
		Assert.Contains("box: DoubleButton text_resetdata Yes->ResetData", TestGame.Do("tap ResetData"));
		// Opening the reset box changes nothing; only Yes clears the save.
		Assert.Equal(40, main.UserCoin);
		TestGame.Do("tap Yes");
		TestGame.Restart();
		main = TestGame.Main;
		// After Yes and a restart, coins, items, pet and best time all read back as empty.
		Assert.True(0 == main.UserCoin && 0 == main.InventoryItemList.Count && !main.IsPet && 0f == main.BestTime);
		// the options are kept as they were left
		Menu();
		// BGM was checked again before the reset, and Sound and Vibration stayed off.
		Assert.Contains("BGM [x], Sound [ ], Vibration [ ]", TestGame.Do("tap Option"));
	}

	[Fact]
	public void ModeSelectShowsCoinsBestTimeAndPetThenConfirmsTheChosenMode()
	{
		Main main = Boot();
		main.UserCoin = 25;
		main.BestTime = 61.5f;
		Menu();
		string screen = TestGame.Do("tap Play");
		// 61.5 s shows as 01:01 and .5, next to the coins.
		Assert.Contains("texts: BestTime=01:01, MilliSecond=.5, Coin=25", screen);
		Assert.DoesNotContain("pet:", screen);
		main.IsPet = true;
		Assert.Contains("pet: pet", TestGame.Do("tap Back", "tap Play"));
		Assert.Contains("box: DoubleButton text_gameplay Yes->Play", TestGame.Do("tap FreePlay"));
		Assert.Contains("box: DoubleButton text_gameplay Yes->PlaySurvivalMode", TestGame.Do("tap No", "tap Survival"));
		// The play scene's name ends in 1, 2 or 3. Survival shows a Wanted control, and free play
		// shows Easy.
		Assert.Matches("scene: GamePlay[123]\n(.|\n)*Wanted", TestGame.Do("tap Yes"));
		// Pause and then Yes leaves play for the menu, from which free play is chosen again.
		Assert.Matches("scene: GamePlay[123]\n(.|\n)*Easy", TestGame.Do("tap Pause", "tap Yes", "tap Play", "tap FreePlay", "tap Yes"));
	}

	[Fact]
	public void BackKeyAsksToQuitAndResumeReopensThePauseOrFailBoxDuringPlay()
	{
		Boot();
		Menu();
		Assert.Contains("box: DoubleButton text_gamequit Yes->Quit No->Resume", TestGame.Do("key Escape"));
		Assert.Equal("Image", Find<Button>("Yes").ImageObject.name);
		// The quit box sets timeScale to 0, and No puts it back to 1.
		Assert.Equal(0f, Time.timeScale);
		Assert.DoesNotContain("box:", TestGame.Do("tap No"));
		Assert.Equal(1f, Time.timeScale);
		TestGame.Do("tap Play", "tap FreePlay", "tap Yes", "tap Easy", "tap Pause");
		// Escape over the pause box opens the quit box. No then returns to the pause box rather
		// than to play.
		Assert.Contains("text_gamequit", TestGame.Do("key Escape"));
		Assert.Contains("box: DoubleButton text_pause Yes->GoToGameMenu No->GameResume", TestGame.Do("tap No"));
		// the boxes take their button images from the table
		Assert.Equal("button_resume", Find<Button>("No").ImageName);
		Assert.Equal(0f, Time.timeScale);
		// With the state forced to Fail, Escape and then No reopen the fail box.
		GameState.Instance.ChangeState(GamePlayState.Fail);
		Assert.Contains("box: DoubleButton text_missionfail Yes->Retry No->Back", TestGame.Do("key Escape", "tap No"));
		// Yes on the quit box logs Quit, and the screen ends with quit.
		Assert.EndsWith("log: Quit\nquit", TestGame.Do("key Escape", "tap Yes"));
	}

	[Fact]
	public void MessageBoxButtonsAreWiredToTheReceiversMethodsWithTheirParameter()
	{
		Boot();
		Menu();
		// Slot6's item is passed as PurchaseItem's parameter.
		Assert.Contains("box: PurchaseItemMessageBox Yes->PurchaseItem(accessory_06) No->DestroyMessageBox", TestGame.Do("tap Inventory", "tap Slot6"));
		Assert.DoesNotContain("box:", TestGame.Do("tap No"));
	}

	[Fact]
	public void MusicCrossFadesBetweenScenesAndEffectsStopWhenSoundIsOff()
	{
		Boot();
		// After two taps, the logo's and the title's music both play while they cross-fade.
		Assert.Contains("music: bgm_ci, bgm_title", TestGame.Do("tap Screen", "tap Screen"));
		AudioSource logo = Find<AudioSource>("bgm_ci"), title = Find<AudioSource>("bgm_title");
		// Midway, the logo track has dropped and the title track has risen.
		Assert.True(logo.volume < 0.9f && title.volume > 0.1f);
		TestGame.Do("wait 1");
		Assert.Null(GameObject.Find("bgm_ci"));
		// A second later the logo source is gone and the title is at full volume.
		Assert.Equal(1f, title.volume);
		Assert.Contains("sounds: screen", TestGame.Do("tap Screen"));
		Assert.True(Find<AudioSource>("screen").isPlaying);
		// the menu goes on with the title's music; the effect has ended and is switched off
		Assert.Matches("scene: GameMenu(.|\n)*music: bgm_title$", TestGame.Do("wait 2"));
		// The effect's source is left disabled once it is done.
		Assert.False(Find<AudioSource>("screen").enabled);
		// The very same title source carries on in the menu.
		Assert.Same(title, Find<AudioSource>("bgm_title"));
		// With Sound off no effect plays, and equipping makes no item_equip object.
		Assert.DoesNotContain("sounds:", TestGame.Do("tap Option", "tap Sound", "tap Back", "tap Inventory", "tap Slot1"));
		Assert.Null(GameObject.Find("item_equip"));
	}

	static float Alpha(string name)
	{
		return Find<Image>(name).Color.a;
	}

	[Fact]
	public void FadesScrollHudScaleAndItemQuadsFollowTimeScreenAndTable()
	{
		Boot();
		TestGame.Do("wait 0.4");
		// The logo's alpha is near 0.5 both at 0.4 s and a second after that.
		Assert.Equal(0.5f, Alpha("Logo"), 0.05f);
		TestGame.Do("wait 1");
		Assert.Equal(0.5f, Alpha("Logo"), 0.05f);
		TestGame.Do("tap Screen", "tap Screen", "wait 0.5");
		Assert.Equal(0.5f, Alpha("Black"), 0.05f);
		// a fade out with an end action sends it once
		Receiver receiver = new GameObject("Receiver").AddComponent<Receiver>();
		// Reflection sets three private fields of Black's FadeOut, so its end sends Ended to the
		// receiver.
		foreach ((string field, object value) in new (string, object)[] { ("m_eventComponent", receiver), ("m_action", "Ended"), ("m_fadeType", FadeType.Action) })
			typeof(Fade).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Find<FadeOut>("Black"), value);
		// the sky scrolls a tenth a second and starts over
		TestGame.Do("wait 9.5");
		Assert.InRange(Find<MeshRenderer>("Sky").sharedMaterial.mainTextureOffset.x, 0f, 0.1f);
		// Ended arrives only once during the long wait.
		Assert.Equal(new[] { "ended" }, receiver.Got);
		TestGame.Do("tap Screen", "wait 0.5");
		Assert.Equal(0.5f, Alpha("FadeIn"), 0.05f);
		Transform hud = GameObject.Find("HUD").transform;
		// At 1280 by 720 the scale is 16/9 divided by 1.5, about 1.185.
		Assert.Equal(16f / 9f / 1.5f, hud.localScale.x, 0.001f);
		UnityHost.ScreenWidth = 1080f;
		TestGame.Do("wait 0.1");
		UnityHost.ScreenWidth = 1280f;
		// No step follows the width going back, so this reads the scale set at 1080 wide: 1080 /
		// 720 = 1.5, and 1.5 / 1.5 = 1.
		Assert.Equal(1f, hud.localScale.x);
		// a slot shows its item's part of the icon texture; a cut keeps the lower half
		TestGame.Do("wait 1.5", "tap Inventory");
		Image slot = Find<Button>("Slot1").ImageObject.GetComponent<Image>();
		Mesh mesh = slot.GetComponent<MeshFilter>().sharedMesh;
		// Before the cut, uv[3] of Slot1's icon is (0.125, 1).
		Assert.Equal(new Vector2(0.125f, 1f), mesh.uv[3]);
		slot.CutImageInYAxis(0.5f);
		// Cutting at 0.5 moves uv[3] from v 1 to 0.875 and vertex 3 to y 30.
		Assert.Equal(new Vector2(0.125f, 0.875f), mesh.uv[3]);
		Assert.Equal(30f, mesh.vertices[3].y);
	}
}
