/*
 * Plays whole stages from the mode select. It covers free play's timer, waves and reward, combat
 * and pickups, and losing lives. It also covers survival's best time and coin pay, the tutorial's
 * endless lives and one-time reward, and pause. The helpers find the live GamePlay, the girl and
 * the active zombies among UnityHost.Objects. They turn off her collider so zombies cannot reach
 * her, or move a zombie onto her to take a life. Most assertions search the screen text that
 * TestGame.Do returns after its wait, tap, key and hold steps.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Table;
using UnityEngine;
using Xunit;

// Jobs 13-18: free play, survival, tutorial, combat, pause, reward scene, from GameLogo through the mode select.
public class PlayTests
{
	// the second boot skips the story: title -> menu -> mode select
	static string ToModeSelect(bool boot = true)
	{
		// The first boot watches the story once, so the restart below gives a run that skips it.
		if (boot)
		{
			TestGame.Boot();
			TestGame.Do("tap Screen", "wait 3", "tap Screen", "wait 3");
		}
		TestGame.Restart();
		return TestGame.Do("tap Screen", "wait 3", "tap Screen", "wait 3", "tap Play");
	}

	/// <summary>
	/// The first live object with a GamePlay; First throws if there is none.
	/// </summary>
	static GamePlay Play { get { return UnityHost.Objects.Select(o => o.GetComponent<GamePlay>()).First(p => null != p); } }
	static Transform Girl { get { return GameObject.Find("girl").transform; } }

	static List<Zombie> Zombies(string name = null)
	{
		// Only active objects count, and only those with the given name when one is passed.
		return UnityHost.Objects.Where(o => o.active && (null == name || o.name == name)).Select(o => o.GetComponent<Zombie>()).Where(z => null != z).ToList();
	}

	static UnitState State(Component unit)
	{
		return unit.GetComponent<StateManager>().UnitState;
	}

	// no zombie can reach her: she is only hit when a test puts one on her
	static void Untouchable(bool value = true)
	{
		// With her collider off, no zombie contact reaches her.
		Girl.GetComponent<Collider>().enabled = !value;
	}

	// a zombie steps away, then onto her
	static string Touch(Zombie zombie)
	{
		// The zombie spends a fifth of a second 30 units off, then half a second on her.
		zombie.transform.position = Girl.position + new Vector3(30f, 0f, 0f);
		TestGame.Do("wait 0.2");
		zombie.transform.position = Girl.position;
		return TestGame.Do("wait 0.5");
	}

	[Fact]
	public void FreePlayCountsTheLevelsTimeDownToItsRewardCoins()
	{
		ToModeSelect();
		StageLevelProperty easy = Table<StageLevelProperty>.GetProperty(1);
		string screen = TestGame.Do("tap FreePlay", "tap Yes", "tap Easy");
		// Easy shows exactly its table Life count, and the clock starts at 02:29.
		Assert.Contains("Life" + easy.Life + "=", screen);
		Assert.DoesNotContain("Life" + (easy.Life + 1) + "=", screen);
		Assert.Contains("Time=02:29", screen);
		TestGame.Do("wait 0.5");
		Assert.Equal(easy.UnitCount, Zombies().Count);
		Untouchable();
		// 2.5 s later the clock reads 02:26.
		Assert.Contains("Time=02:26", TestGame.Do("wait 2.5"));
		Assert.All(Zombies(), z => Assert.Contains(Table<MonsterProperty>.GetProperty(z.name).ID, new[] { easy.Npc0, easy.Npc1, easy.Npc2 }));
		TestGame.Do("wait 30");
		// 30 s on, the count has grown by the table's AddUnit1.
		Assert.Equal(easy.UnitCount + easy.AddUnit1, Zombies().Count);
		TestGame.Do("wait 86");
		// 86 s later the queen is out, and some zombie is not chasing.
		Assert.Single(Zombies("zombiequeen"));
		Assert.Contains(Zombies(), z => AIType.Chase != z.GetComponent<NaviAI>().NaviAIType);
		TestGame.Do("wait 2");
		Assert.Equal("font_red", GameObject.Find("Time").GetComponent<MeshRenderer>().sharedMaterial.name);
		// Two seconds on, the clock turns red and every zombie past spawning chases.
		Assert.All(Zombies().Where(z => UnitState.Spawn != State(z)), z => Assert.Equal(AIType.Chase, z.GetComponent<NaviAI>().NaviAIType));
		// The count is the table's AddUnit3 total plus the queen.
		Assert.Equal(easy.UnitCount + easy.AddUnit3, Zombies().Count - 1);

		screen = TestGame.Do("wait 30");
		Assert.Contains("Time=00:00", screen);
		Assert.Contains("ui: success", screen);
		// The reward coins are added at success, before the reward scene opens.
		Assert.Equal(easy.RewardCoin, TestGame.Main.UserCoin);
		// Six seconds go to the reward scene and eight more back to the mode select, which shows
		// the coins.
		Assert.Contains("scene: GameRewardScene", TestGame.Do("wait 6"));
		screen = TestGame.Do("wait 8");
		Assert.Contains("scene: GameModeSelect", screen);
		Assert.Contains("Coin=" + easy.RewardCoin, screen);
	}

	[Fact]
	public void CombatMovesAimsShootsAZombieDeadAndPicksUpItems()
	{
		ToModeSelect();
		TestGame.Do("tap FreePlay", "tap Yes", "tap Easy", "wait 3");
		Untouchable();
		TestGame.Do("key W 1");
		// One second of W moves her about 5 along z.
		Assert.InRange(Girl.position.z, 4f, 6f);
		Zombie zombie = Zombies()[0];
		zombie.transform.position = Girl.position + new Vector3(4f, 0f, 0f);
		// Holding aim right for 0.1 s leaves the zombie 4 units to her right alive; 2 s more kills
		// it.
		TestGame.Do("hold RotationJoystick 40 0 0.1");
		Assert.NotEqual(UnitState.Dead, State(zombie));
		TestGame.Do("hold RotationJoystick 40 0 2");
		Assert.Equal(UnitState.Dead, State(zombie));

		Assert.DoesNotContain("Skill", TestGame.Do("tap Skill"));
		// The kill leaves Shoes picked up, and the Skill tap puts no Skill on the screen.
		Assert.Equal(ItemKind.Shoes, Play.PickUpState);
		// the gun picked up over the shoes takes their speed away: one second of W goes as far as before
		Item gun = UnityHost.Objects.Select(o => o.GetComponent<Item>()).Single(i => null != i && "item_gun" == i.name);
		gun.gameObject.SetActiveRecursively(true);
		Untouchable(false);
		Girl.position = new Vector3(200f, 0f, 0f);
		// The gun is activated on her, far from the others, and half a second there picks it up.
		gun.Active(Girl.position);
		TestGame.Do("wait 0.5");
		Assert.Equal(ItemKind.Gun, Play.PickUpState);
		Untouchable();
		TestGame.Do("key W 1");
		Assert.InRange(Girl.position.z, 4f, 6f);
		TestGame.Do("wait 25");
		// 25 s later nothing is held and exactly one item is active.
		Item item = UnityHost.Objects.Where(o => o.active).Select(o => o.GetComponent<Item>()).Single(i => null != i);
		Assert.Equal(ItemKind.None, Play.PickUpState);
		Untouchable(false);
		// She and the item are moved to the same point, which picks it up and hides it.
		Girl.position = item.transform.position = new Vector3(200f, 0f, 0f);
		TestGame.Do("wait 0.5");
		Assert.NotEqual(ItemKind.None, Play.PickUpState);
		Assert.False(item.gameObject.active);
	}

	[Fact]
	public void ZombieTouchTakesALifeAndTheLastFailsTheStage()
	{
		ToModeSelect();
		TestGame.Do("tap FreePlay", "tap Yes", "tap Hard", "wait 3");
		Zombie zombie = Zombies()[0];
		// Hard starts with three lives, so the first touch leaves two.
		Assert.DoesNotContain("Life3=", Touch(zombie));
		Assert.Equal(2, Girl.GetComponent<Player>().Life);
		TestGame.Do("wait 3");
		Touch(zombie);
		TestGame.Do("wait 3");
		string screen = Touch(zombie);
		Assert.DoesNotContain("Life1=", screen);
		screen = TestGame.Do("wait 2");
		// Two seconds after the last life, the fail box shows; its Retry reopens the mode select
		// with Hard as SelectGameMode 3.
		Assert.Contains("text_missionfail Yes->Retry No->Back", screen);
		Assert.Contains("Hard (SelectGameMode 3)", TestGame.Do("tap Yes", "wait 1"));
	}

	// a slow clear sets the first best time; a faster one beats it
	[Fact]
	public void SurvivalQueenKillSavesABetterTimeAndPaysByTimeBand()
	{
		ToModeSelect();
		// With no best time yet, the survival box reads 00:00.0.
		Assert.Contains("BestTimeText=00:00.0", TestGame.Do("tap Survival", "tap Yes"));
		string screen = TestGame.Do("tap Wanted", "wait 2");
		Assert.Contains("Time=00:02", screen);
		Assert.DoesNotContain("Life4=", screen);
		// Killed after 70 s, the best time lands between 70 and 90 s and pays 4 coins.
		KillQueen(70);
		float best = TestGame.Main.BestTime;
		Assert.InRange(best, 70f, 90f);
		Assert.Equal(4, TestGame.Main.UserCoin);
		Assert.Contains("scene: GameModeSelect", TestGame.Do("wait 6", "wait 8"));

		ToModeSelect(false);
		Assert.Equal(best, TestGame.Main.BestTime);
		// The saved best time shows in the format of GlobalFunction's UpdateTime.
		Assert.Contains("BestTimeText=" + GlobalFunction.Instance.UpdateTime(best), TestGame.Do("tap Survival", "tap Yes"));
		TestGame.Do("tap Wanted");
		KillQueen(31);
		Assert.InRange(TestGame.Main.BestTime, 30f, 50f);
		// The faster clear, between 30 and 50 s, pays 6 more.
		Assert.Equal(4 + 6, TestGame.Main.UserCoin);
	}

	// she and the queen stand away from the others; she shoots until the queen dies
	static void KillQueen(float after)
	{
		Untouchable();
		TestGame.Do("wait " + after);
		Zombie queen = Zombies("zombiequeen").Single();
		Girl.position = new Vector3(200f, 0f, 0f);
		queen.transform.position = new Vector3(200f, 0f, 3f);
		// Up to 15 one-second bursts are aimed up at the queen, 3 along z, stopping at her death.
		for (int i = 0; i < 15 && UnitState.Dead != State(queen); i++)
			TestGame.Do("hold RotationJoystick 0 40 1");
		Assert.Equal(UnitState.Dead, State(queen));
	}

	[Fact]
	public void TutorialNeverRunsOutOfLifeAndPaysItsCoinsOnce()
	{
		TestGame.Boot();
		TestGame.Do("tap Screen", "wait 3", "tap Screen", "wait 3");
		string screen = TutorialFromStory();
		StageLevelProperty tutorial = Table<StageLevelProperty>.GetProperty(5);
		// The tutorial starts with the table's Life and a clock at 00:59.
		Assert.Contains("Life" + tutorial.Life + "=", screen);
		Assert.Contains("Time=00:59", screen);
		TestGame.Do("wait 3");
		Zombie zombie = Zombies()[0];
		List<int> lifes = new List<int>();
		for (int i = 0; i < 5; i++)
		{
			Touch(zombie);
			lifes.Add(Girl.GetComponent<Player>().Life);
			TestGame.Do("wait 3");
		}
		// Four touches take 5 down to 1; the fifth sets lives back to 5, and play goes on.
		Assert.Equal(new[] { 4, 3, 2, 1, 5 }, lifes);
		Assert.Equal(GamePlayState.Play, GameState.Instance.CurrentState);

		// the reward scene: the box opens, the coins count up from the total before, then the menu
		Assert.Contains("ui: success", TestGame.Do("wait 39"));
		Assert.Equal(tutorial.RewardCoin, TestGame.Main.UserCoin);
		// The reward screen starts from the total before, 0, and counts up once the box animation
		// plays.
		Assert.Contains("Coin=0", TestGame.Do("wait 6"));
		TestGame.Do("wait 1");
		Assert.True(GameObject.Find("Box").animation.isPlaying);
		Assert.Contains("Coin=" + tutorial.RewardCoin, TestGame.Do("wait 2"));
		Assert.Contains("scene: GameMenu", TestGame.Do("wait 3"));

		// a save from before the tutorial flag: the story leads to it again, which pays nothing
		TestGame.Main.IsTutorial = false;
		TestGame.Do("tap Story");
		TutorialFromStory();
		// 61 s for the stage and 6 s to the reward: the coins stay as before.
		Assert.Contains("Coin=" + tutorial.RewardCoin, TestGame.Do("wait 61", "wait 6"));
		Assert.Equal(tutorial.RewardCoin, TestGame.Main.UserCoin);
	}

	static string TutorialFromStory()
	{
		return TestGame.Do("drag Story -300 0", "wait 1", "drag Story -300 0", "wait 1", "tap Next", "wait 1", "tap TutorialStart");
	}

	[Fact]
	public void PauseStopsTheClockUntilResumed()
	{
		ToModeSelect();
		TestGame.Do("tap FreePlay", "tap Yes", "tap Easy", "wait 3");
		string paused = TestGame.Do("tap Pause");
		Assert.Contains("text_pause Yes->GoToGameMenu No->GameResume", paused);
		string clock = Clock();
		// While paused, five seconds leave the screen text unchanged.
		Assert.Equal(paused, TestGame.Do("wait 5"));
		Assert.DoesNotContain("box:", TestGame.Do("tap No"));
		TestGame.Do("wait 1");
		// A second after No, the clock has moved.
		Assert.NotEqual(clock, Clock());
	}

	static string Clock()
	{
		return GameObject.Find("Time").GetComponent<TextMesh>().text + GameObject.Find("MilliSecond").GetComponent<TextMesh>().text;
	}
}
