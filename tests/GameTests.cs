/*
 * Drives the game through a Host that taps named objects, waits game time and finds UI objects,
 * then checks the static Controller state and the labels that result. StartUp builds the first
 * Host and records the console output of that start and a snapshot of the first-run stats, which
 * ControllerTests reads. MenuTests and GameTests build a fresh Host for each test instance.
 * Because Controller values carry over between tests, most assertions compare against values read
 * just before the action rather than against fixed numbers.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Controller and PlayerPrefs are static and Controller.Init runs once a process, so every test runs in this
// one collection, one at a time, after StartUp has started the game once as the Android player.
[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<StartUp> { }

/// <summary>
/// Sets the platform before the first Host is built so the first start runs as the Android player;
/// the log and the values are read before any test in the collection can change the shared state.
/// </summary>
public class StartUp
{
	public readonly string log;
	public readonly int[] firstRunValues;

	public StartUp()
	{
		Application.platform = RuntimePlatform.Android;
		log = Output(() => new Host());
		// The order is strength, speed, stamina, then the three upgrade prices, then the reward
		// video value, and the first ControllerTests test compares against this order.
		firstRunValues = new[] { Controller.GetStrength(), Controller.GetSpeed(), Controller.GetStamina(), Controller.GetStrengthUpgradePrice(),
			Controller.GetSpeedUpgradePrice(), Controller.GetStaminaUpgradePrice(), Controller.GetRewardVideoValue() };
	}

	/// <summary>
	/// Points Console.Out at a StringWriter while the action runs and restores the previous writer
	/// in finally, so an exception still leaves the console as it was; returns everything written
	/// meanwhile.
	/// </summary>
	public static string Output(Action action)
	{
		StringWriter writer = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(writer);
		try { action(); }
		finally { Console.SetOut(console); }
		return writer.ToString();
	}
}

[Collection("Game")]
public class ControllerTests
{
	private readonly StartUp startUp;

	public ControllerTests(StartUp startUp) { this.startUp = startUp; }

	[Fact]
	public void StartUpStoresFirstRunValuesAndShowsTheStartingAdOnce()
	{
		// The first start logged exactly one interstitial, and a second Host in the same process
		// must not show it again.
		Assert.Equal(new[] { 20, 30, 400, 100, 100, 100, 100 }, startUp.firstRunValues);
		Assert.Single(Regex.Matches(startUp.log, "interstitial shown"));
		Assert.DoesNotContain("interstitial shown", StartUp.Output(() => new Host()));
	}

	[Fact]
	public void PointsStopAtTen()
	{
		// Twelve calls exceed the cap, so the count must clamp at ten whatever earlier tests left.
		for (int i = 0; i < 12; i++) Controller.UpdateSpeed();
		Assert.Equal(10, Controller.GetSpeedPoints());
	}

	[Fact]
	public void LevelOneIsOpenAndUnlockingKeepsStars()
	{
		Assert.True(Controller.IsAdventureUnlocked(1));
		Assert.False(Controller.IsAdventureUnlocked(11));
		// A newly unlocked level reports -1 stars, and unlocking it again after stars are set must
		// keep them rather than reset them to -1.
		Controller.UnlockAdventure(11);
		Assert.Equal(-1, Controller.GetLevelStars(11));
		Controller.SetAventureStars(11, 2);
		Controller.UnlockAdventure(11);
		Assert.Equal(2, Controller.GetLevelStars(11));
	}

	[Fact]
	public void CyclesAndTogglesStep()
	{
		// Each step is one plus modulo four, for example 3 goes to 0, so four steps return to the
		// start.
		for (int i = 0; i < 4; i++)
		{
			int dayTime = Controller.GetDayTimeValue();
			Controller.SetDayTimeValue();
			Assert.Equal((dayTime + 1) % 4, Controller.GetDayTimeValue());
		}
		// Attack type and combination value toggle between 0 and 1, so one call turns v into 1 -
		// v, while the play count only increments.
		int attack = Controller.GetPlayerAttackType(), combination = Controller.GetCombinationValue(), plays = Controller.GetGamePlayCount();
		Controller.SetPlayerAttackType();
		Controller.UpdateCombinationValue();
		Controller.UpdateGamePlayCount();
		Assert.Equal(1 - attack, Controller.GetPlayerAttackType());
		Assert.Equal(1 - combination, Controller.GetCombinationValue());
		Assert.Equal(plays + 1, Controller.GetGamePlayCount());
	}

	[Fact]
	public void AdventuresDataForFirstLastAndUnknown()
	{
		// Level 1 needs two swallows and pays a 200 bonus, and level 12 needs one each of three
		// big cats.
		Controller.adventureNumber = 1;
		Constants.AdventuresData data = Controller.GetAdventuresData();
		Assert.Equal(("Birdman", 200), (data.Heading(), data.BonusValue()));
		Assert.Equal(new[] { Constants.EnemyType.kEnemySwallow }, data.TargetType());
		Assert.Equal(new[] { 2 }, data.KillCount());
		Controller.adventureNumber = 12;
		data = Controller.GetAdventuresData();
		Assert.Equal(new[] { Constants.EnemyType.kEnemyLion, Constants.EnemyType.kEnemyTiger, Constants.EnemyType.kEnemyPuma }, data.TargetType());
		Assert.Equal(new[] { 1, 1, 1 }, data.KillCount());
		// Level 0 has no data and falls back to an empty heading and kEnemyNone.
		Controller.adventureNumber = 0;
		data = Controller.GetAdventuresData();
		Assert.Equal("", data.Heading());
		Assert.Equal(new[] { Constants.EnemyType.kEnemyNone }, data.TargetType());
	}
}

[Collection("Game")]
public class MenuTests
{
	private readonly Host host = new Host();

	[Fact]
	public void LockedLevelIsRefusedAndLevelOneLoads()
	{
		host.Tap("Adventures");
		UIButton locked = host.Find<UIButton>("LevelButton_12");
		Assert.False(locked.isEnabled);
		// Enabling the button by hand checks that the locked level itself is refused, not only the
		// disabled button, so the scene stays Menu.
		locked.isEnabled = true;
		host.Tap("LevelButton_12");
		Assert.Equal("Menu", host.SceneName);
		host.Tap("LevelButton_1");
		Assert.Equal("Game", host.SceneName);
		Assert.Equal("Birdman", host.Find<UILabel>("Heading").text);
	}

	[Fact]
	public void UpgradesArePaidOrRefused()
	{
		host.Tap("Upgrades");
		// Each row gives the name used for the button and label names, the stat getter, the gain
		// from one upgrade, the price getter and the points getter.
		foreach ((string stat, Func<int> value, int increase, Func<int> price, Func<int> points) in new (string, Func<int>, int, Func<int>, Func<int>)[] {
			("Strength", Controller.GetStrength, 6, Controller.GetStrengthUpgradePrice, Controller.GetStrengthPoints),
			("Speed", Controller.GetSpeed, 2, Controller.GetSpeedUpgradePrice, Controller.GetSpeedPoints),
			("Stamina", Controller.GetStamina, 100, Controller.GetStaminaUpgradePrice, Controller.GetStaminaPoints) })
		{
			// Adds exactly the price so the purchase is affordable whatever the balance was.
			Controller.UpdateCurrency(price());
			int coins = Controller.GetCurrency(), lifetime = Controller.GetTotalCurrency(), before = value(), paid = price(), pointsBefore = points();
			host.Tap(stat + "Upgrade");
			// Paying lowers current coins but not the lifetime total, and the price doubles, for
			// example 100 becomes 200. The labels then show the new price and the points capped at
			// ten.
			Assert.Equal((coins - paid, lifetime), (Controller.GetCurrency(), Controller.GetTotalCurrency()));
			Assert.Equal((before + increase, paid * 2), (value(), price()));
			Assert.Equal((paid * 2).ToString(), host.Find<UILabel>(stat + "Price").text);
			Assert.Equal(Math.Min(10, pointsBefore + 1).ToString(), host.Find<UILabel>(stat + "Points").text);
		}
		// With zero coins a speed upgrade is refused and nothing changes, and a popup must appear
		// that its OK button closes.
		Controller.UpdateCurrency(-Controller.GetCurrency());
		int speed = Controller.GetSpeed();
		host.Tap("SpeedUpgrade");
		Assert.Equal((0, speed), (Controller.GetCurrency(), Controller.GetSpeed()));
		Assert.True(host.Tap("PopupOk"));
		Assert.False(host.IsShown("UpgradesPopup"));
	}

	[Fact]
	public void KillsShowEachTypeAndTheTotalFromTigerToEagle()
	{
		int tigers = Controller.GetKills((int)Constants.EnemyType.kEnemyTiger), total = Controller.GetTotalKills();
		Controller.UpdateKills((int)Constants.EnemyType.kEnemyTiger, 1);
		Controller.UpdateKills((int)Constants.EnemyType.kEnemyEagle, 2);
		// kEnemyNone kills are left out of the total, so only one tiger and two eagles count and
		// the total rises by 3.
		Controller.UpdateKills((int)Constants.EnemyType.kEnemyNone, 5);
		host.Tap("Kills");
		Assert.Equal((tigers + 1).ToString(), host.Find<UILabel>("TigerKills").text);
		Assert.Equal((total + 3).ToString(), host.Find<UILabel>("TotalKills").text);
	}

	[Fact]
	public void RewardedVideosPayStepsUpToAThousand()
	{
		// Each watched video pays the current reward, which steps 100, 200, 400, 600 and 800 and
		// then stays at 1000; the coins label must follow.
		foreach (int reward in new[] { 100, 200, 400, 600, 800, 1000, 1000 })
		{
			int coins = Controller.GetCurrency();
			Assert.Contains("rewarded video shown", StartUp.Output(() => host.Tap("RewardedVideo")));
			Assert.Equal(coins + reward, Controller.GetCurrency());
			Assert.Equal((coins + reward).ToString(), host.Find<UILabel>("Coins").text);
		}
	}

	[Fact]
	public void MoreAppsShowsAnInterstitialButNotInThePaidVersion()
	{
		Assert.Contains("interstitial shown", StartUp.Output(() => host.Tap("MoreApps")));
		host.Tap("WildPlay");
		Application.platform = RuntimePlatform.IPhonePlayer;
		Controller.isProVersion = true;
		// The static platform and pro flag are restored in finally so a failed assertion cannot
		// leak the paid setup into later tests.
		try { Assert.DoesNotContain("interstitial shown", StartUp.Output(() => host.Tap("MoreApps"))); }
		finally
		{
			Application.platform = RuntimePlatform.Android;
			Controller.isProVersion = false;
		}
	}
}

[Collection("Game")]
public class GameTests
{
	private readonly Host host = new Host();

	/// <summary>
	/// Meets an enemy of the given type and attacks it at most 20 times, and it must be deactivated
	/// within that limit.
	/// </summary>
	private void Kill(Constants.EnemyType type)
	{
		Enemy enemy = host.Meet(type);
		for (int i = 0; i < 20 && enemy.gameObject.activeSelf; i++) host.Tap("Attack");
		Assert.False(enemy.gameObject.activeSelf);
	}

	private void StartAdventure(int level)
	{
		host.Tap("Adventures");
		host.Tap("LevelButton_" + level);
	}

	[Fact]
	public void AttacksKillAndStoreTheKillOnlyOnceTheGameRuns()
	{
		StartAdventure(1);
		Enemy swallow = host.Meet(Constants.EnemyType.kEnemySwallow);
		// Before Play an attack must not harm the swallow, so health stays at 100.
		host.Tap("Attack");
		Assert.Equal(100, swallow.health);
		host.Tap("Play");
		int kills = Controller.GetKills((int)Constants.EnemyType.kEnemySwallow), attacks = 0;
		while (swallow.gameObject.activeSelf && attacks < 20)
		{
			host.Tap("Attack");
			attacks++;
		}
		// The taps needed are 100 health divided by strength rounded up, for example strength 20
		// takes 5 taps and 30 takes 4.
		Assert.Equal((100 + Controller.GetStrength() - 1) / Controller.GetStrength(), attacks);
		// One more attack after the death must not count a second kill.
		host.Tap("Attack");
		Assert.Equal(kills + 1, Controller.GetKills((int)Constants.EnemyType.kEnemySwallow));
	}

	[Fact]
	public void PauseStopsTheGameUntilResume()
	{
		host.Tap("WildPlay");
		Enemy enemy = host.Meet(Constants.EnemyType.kEnemyCat);
		host.Tap("Pause");
		host.Tap("Attack");
		// Even after waiting past the whole game time while paused, the enemy is unhurt.
		host.Wait(Controller.GetGameTime() + 1);
		Assert.Equal(100, enemy.health);
		Assert.True(host.Tap("Resume"));
		Assert.False(host.IsShown("PausePanel"));
		Assert.True(GameController.SharedController().CanInteract);
	}

	[Fact]
	public void RestartHomeAndUpgradesLoadTheirScenes()
	{
		StartAdventure(1);
		host.Tap("Play");
		host.Tap("Pause");
		host.Tap("Restart");
		Assert.True(host.IsShown("Play"));
		Assert.Equal("Adventure 1", host.Find<UILabel>("Title").text);
		host.Tap("Play");
		host.Tap("Pause");
		host.Tap("Home");
		Assert.Equal("Menu", host.SceneName);
		host.Tap("WildPlay");
		host.Tap("Pause");
		host.Tap("Upgrades");
		Assert.Equal("Menu", host.SceneName);
		Assert.True(host.IsShown("UpgradesMenu"));
		// Upgrades in the pause panel opens the upgrades menu in the Menu scene and clears the
		// switch flag once used.
		Assert.False(Controller.shouldSwitchToUpgrades);
	}

	[Fact]
	public void AdventuresCompletedGetStarsUnlockAndPayTheBonus()
	{
		StartAdventure(1);
		host.Tap("Play");
		int coins = Controller.GetCurrency();
		// A cat is not a level 1 target, so only the two swallow kills finish the level, and after
		// one swallow the result panel is still hidden.
		Kill(Constants.EnemyType.kEnemyCat);
		Kill(Constants.EnemyType.kEnemySwallow);
		Assert.False(host.IsShown("AdventuresPanel"));
		Kill(Constants.EnemyType.kEnemySwallow);
		// Finishing right away earns three full stars.
		Assert.Equal("Star Star Star", Stars());
		Assert.Equal(3, Controller.GetLevelStars(1));
		Assert.True(Controller.IsAdventureUnlocked(2));
		Assert.Equal(coins + 200, Controller.GetCurrency());

		host.Tap("Play");
		Assert.Equal("Adventure 2", host.Find<UILabel>("Title").text);
		host.Tap("Play");
		// Stars depend on the time used. Finishing at half the game time leaves two full stars,
		// and finishing at 70 percent leaves one.
		host.Wait(Controller.GetGameTime() / 2);
		Kill(Constants.EnemyType.kEnemyEagle);
		Assert.Equal("Star Star Star_Background", Stars());
		host.Tap("Restart");
		host.Tap("Play");
		host.Wait(Controller.GetGameTime() * 0.7f);
		Kill(Constants.EnemyType.kEnemyEagle);
		Assert.Equal("Star Star_Background Star_Background", Stars());
		Assert.Equal(2, Controller.GetLevelStars(2));
	}

	private string Stars()
	{
		return host.Find<UISprite>("Star1").spriteName + " " + host.Find<UISprite>("Star2").spriteName + " " + host.Find<UISprite>("Star3").spriteName;
	}

	[Fact]
	public void AdventureFailsWhenTheTimeRunsOut()
	{
		StartAdventure(1);
		host.Tap("Play");
		// Past the time limit the adventure fails, and the panel offers Restart but not Play,
		// which after a win moves on to the next level.
		host.Wait(Controller.GetGameTime() + 1);
		Assert.True(host.IsShown("AdventuresPanel"));
		Assert.False(host.IsShown("Play"));
		Assert.True(host.IsShown("Restart"));
	}

	[Fact]
	public void BattleIsWonByKillsOfItsType()
	{
		host.Tap("Battles");
		host.Tap("Battle1");
		// Battle 1 counts only tiger kills and the lion kill does not, so the third tiger ends it.
		Kill(Constants.EnemyType.kEnemyTiger);
		Kill(Constants.EnemyType.kEnemyLion);
		Kill(Constants.EnemyType.kEnemyTiger);
		Assert.False(host.IsShown("GameOverPanel"));
		Kill(Constants.EnemyType.kEnemyTiger);
		Assert.True(host.IsShown("GameOverPanel"));
		Assert.False(GameController.SharedController().HasGameStarted);
	}

	[Fact]
	public void WildPlayEndsWhenTheTimeRunsOut()
	{
		host.Tap("WildPlay");
		Assert.Equal(Constants.GameType.kGameTypeNormal, Controller.GetGameType());
		// One second before the limit the game still accepts input, and two seconds later it has
		// ended.
		host.Wait(Controller.GetGameTime() - 1);
		Assert.True(GameController.SharedController().CanInteract);
		host.Wait(2);
		Assert.True(host.IsShown("GameOverPanel"));
		Assert.False(GameController.SharedController().HasGameStarted);
	}

	[Fact]
	public void CameraSwitchesBetweenBackAndTopAfterTheIntroMove()
	{
		host.Tap("WildPlay");
		SmoothFollow follow = Camera.main.GetComponent<SmoothFollow>();
		// Follow is already on right after the tap because the intro MoveTo and RotateTo finish at
		// once and send onComplete.
		Assert.True(follow.enabled);
		Assert.Equal(3f, follow.height);
		// The camera toggles between height 15 and distance 1 from above and height 3 and distance
		// 6 behind.
		host.Tap("Camera");
		Assert.Equal((15f, 1f), (follow.height, follow.distance));
		host.Tap("Camera");
		Assert.Equal((3f, 6f), (follow.height, follow.distance));
	}

	[Fact]
	public void RainShowsOnTheSixthAndEveryFifthLoadAfter()
	{
		host.Tap("WildPlay");
		for (int i = 0; i < 10; i++)
		{
			int loadsBefore = Controller.GetRainCount();
			host.Tap("Pause");
			host.Tap("Restart");
			int rains = (host.IsShown("Rain1") ? 1 : 0) + (host.IsShown("Rain2") ? 1 : 0);
			// Rain is expected when the load count read before restarting is a nonzero multiple of
			// five, such as 5 or 10 but not 0 or 7, and at most one of the two rain objects shows.
			Assert.Equal(loadsBefore >= 5 && loadsBefore % 5 == 0 ? 1 : 0, rains);
		}
	}
}
