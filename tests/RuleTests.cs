/*
 * Checks the rules under the jobs: cash and star arithmetic, the last level, time-scale changes,
 * ad results, unpaid store answers, pickups and ad-free paths. Theories pin boundaries and
 * per-button branches with inline values.
 */
using Invector.vCharacterController;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing.Extension;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void LevelComplete_AddsToTheSavedCashSavesThisLevelsStarsAndUnlocksTheNext()
	{
		PlayerPrefs.SetInt("playerCash", 1000);
		PlayerPositionManager.currentLevel = 1;
		Open("GamePlay");
		Do("press Ready", "wait 60", "goal");
		// Level index 1 finished after 60 seconds adds 300 to 1000 saved cash, saves two stars and
		// unlocks levelThere.
		Assert.Equal(1300, PlayerPrefs.GetInt("playerCash"));
		Assert.Equal(2, PlayerPrefs.GetInt("levelTwoStars"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelThere"));
		var stars = Get("LevelComplete").transform;
		Assert.True(stars.GetChild(1).gameObject.activeSelf && stars.GetChild(2).gameObject.activeSelf && !stars.GetChild(3).gameObject.activeSelf);
	}

	[Fact]
	public void LevelComplete_OnTheLastLevelUnlocksNothing()
	{
		PlayerPositionManager.currentLevel = 9;
		Open("GamePlay");
		Do("press Ready", "goal");
		// Prefs start cleared, so the 1000 is the whole reward; level index 9 saves stars but sets
		// no unlock key.
		Assert.Equal(1000, PlayerPrefs.GetInt("playerCash"));
		Assert.Equal(3, PlayerPrefs.GetInt("levelTenStars"));
		string[] unlocks = { "levelTwo", "levelThere", "levelFour", "levelFive", "levelSix", "levelSeven", "levelEight", "levelNine", "levelTen" };
		Assert.DoesNotContain(unlocks, PlayerPrefs.HasKey);
	}

	[Fact]
	public void OpponentWon_SlowsTimeOnlyBeforeThePlayerIsIn()
	{
		Open("GamePlay");
		Do("press Ready", "opponent");
		// An opponent win before the goal slows time to 0.3; after the goal, time stays at 1.
		Assert.Equal(0.3f, Time.timeScale);
		Open("GamePlay");
		Do("press Ready", "goal", "opponent");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void RewardedVideo_RevivesOnlyWhenTheAdFinished()
	{
		Open("GamePlay");
		Do("press Ready", "die");
		var player = Object.FindObjectOfType<vThirdPersonController>();
		Assert.Equal(0.1f, Time.timeScale);
		Advertisement.nextResult = ShowResult.Skipped;
		// A skipped ad keeps the failed panel and zero health.
		Do("press Revive");
		Assert.True(Shown("LevelFailed"));
		Assert.Equal(0, player.currentHealth);
		Advertisement.nextResult = ShowResult.Finished;
		Do("offline", "press Revive");
		// A finished ad restores health, time and the timer, and also hides the NoNetwork panel
		// raised by offline.
		Assert.False(Shown("LevelFailed") || Shown("NoNetwork"));
		Assert.Equal(100, player.currentHealth);
		Assert.Equal(1, Time.timeScale);
		Assert.False(TimeManager.isTimerPaused);
	}

	[Fact]
	public void NoNetwork_ShowsAndOkHides()
	{
		Open("GamePlay");
		Do("offline");
		Assert.True(Shown("NoNetwork"));
		Do("press Ok");
		Assert.False(Shown("NoNetwork"));
	}

	[Theory]
	[InlineData("Restart", 1, "Loading")]
	[InlineData("Home", 0, "StartPanel")]
	public void PauseMenu_LeavesForTheMenuPanelItNames(string button, int scene, string panel)
	{
		Open("GamePlay");
		Do("press Ready", "press Pause");
		Assert.Equal(0.1f, Time.timeScale);
		Assert.True(TimeManager.isTimerPaused);
		Do("press " + button);
		// Each button stores the menu scene number that decides which panel AllScenes opens.
		Assert.Equal(scene, GameManager.Scene);
		Assert.Equal("AllScenes", Scene);
		Assert.True(Shown(panel));
	}

	[Fact]
	public void AdsFree_AsksForNoAdInALevel()
	{
		PlayerPrefs.SetInt("adsFree", 1);
		Open("GamePlay");
		Do("press Ready", "press Pause", "press Resume", "die", "goal", "press Next");
		// With adsFree set, no AdMob line is logged, while analytics still records completion
		// once.
		Assert.DoesNotContain("AdMob:", log.ToString());
		Assert.Contains("Analytics: Game_Complete Count=1", log.ToString());
	}

	[Theory]
	[InlineData(45.01f, 3)]
	[InlineData(45f, 2)]
	[InlineData(20.01f, 2)]
	[InlineData(20f, 1)]
	public void Stars_ChangeAtHalfTimeAndAtTwentySeconds(float left, int stars)
	{
		Open("GamePlay");
		TimeManager.maxTime = left;
		// Boundaries are exclusive: more than 45 seconds left gives three stars, more than 20
		// gives two, and 20 or less gives one.
		Assert.Equal(stars, Object.FindObjectOfType<TimeManager>().givingStars());
	}

	[Fact]
	public void TimerCash_UpdateAddsAndSavesSetSaves()
	{
		Open("GamePlay");
		var timer = Object.FindObjectOfType<TimeManager>();
		GameManager.PLAYER_CASH = 100;
		// updatePlayerCash adds to PLAYER_CASH before saving, so 100 plus 50 gives 150;
		// setPlayerCash saves the static as it stands.
		timer.updatePlayerCash(50);
		Assert.Equal(150, PlayerPrefs.GetInt("playerCash"));
		GameManager.PLAYER_CASH = 777;
		timer.setPlayerCash();
		Assert.Equal(777, PlayerPrefs.GetInt("playerCash"));
	}

	[Fact]
	public void RobotShop_OneCoinShortTakesNothingAndSavedRobotsPlay()
	{
		PlayerPrefs.SetInt("playerCash", 999);
		PlayerPrefs.SetInt("forthLocked", 1);
		Open("AllScenes");
		Do("press Play", "press Left");
		Assert.True(Shown("Play4") && !Shown("Buy4"));
		Do("press Left", "press Left", "press Buy2");
		// 999 cash cannot buy robot 2: OutOfCash replaces the holder, and the cash and
		// secondLocked stay unchanged.
		Assert.True(Shown("OutOfCash") && !Shown("RobotHolder"));
		Assert.Equal(999, GameManager.PLAYER_CASH);
		Assert.Equal(0, PlayerPrefs.GetInt("secondLocked"));
		Do("press OK");
		Assert.True(Shown("RobotHolder") && !Shown("OutOfCash"));
	}

	[Fact]
	public void Pickup_IgnoresOtherTagsAndTouchesWhileItsClipPlays()
	{
		Open("GamePlay");
		Do("press Ready");
		Get("Player").tag = "Untagged";
		Do("touch Pickup1");
		Assert.True(Get("Pickup1").GetComponent<Renderer>().enabled);
		Get("Player").tag = "Player";
		// With the tag restored, two quick touches still leave exactly one sparkle.
		Do("touch Pickup1", "touch Pickup1");
		Assert.Single(SceneManager.GetActiveScene().GetRootGameObjects(), o => o.name == "Sparkle(Clone)");
	}

	[Fact]
	public void InAppStore_EverythingOncePaidRemovesAdsAndUnlocksAll()
	{
		Open("AllScenes");
		StandInStore.MarkPaid("everything");
		Do("press Store", "press BuyRobots", "press BuyEverything");
		Assert.Equal(1, GameSceneManager.removeAds);
		Assert.Equal(1, PlayerPrefs.GetInt("adsFree"));
		Assert.Equal(1, PlayerPrefs.GetInt("forthLocked"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelTen"));
		// Only everything is marked paid, so robots is refused once while everything removes ads
		// and unlocks robot 4 and level 10.
		Assert.Equal(1, Count("IAP: robots not purchased: the store answered unpaid"));
		Assert.Equal(0, Count("IAP: everything not purchased: the store answered unpaid"));
	}

	[Theory]
	[InlineData(1, "Loading")]
	[InlineData(2, "LevelSelection")]
	public void MenuPanels_OpenThePanelForScene(int scene, string panel)
	{
		GameManager.Scene = scene;
		Open("AllScenes");
		Assert.True(Shown(panel) && !Shown("StartPanel"));
	}

	[Fact]
	public void LoadingScene_ShowsNoAdWhenAdsFree()
	{
		PlayerPrefs.SetInt("adsFree", 1);
		Open("shop");
		Do("press Play0", "press Level1", "wait 5");
		// Five seconds after Level1 the shop scene is still active, and no AdMob line has been
		// logged.
		Assert.Equal("shop", Scene);
		Assert.DoesNotContain("AdMob:", log.ToString());
	}
}
