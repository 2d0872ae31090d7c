/*
 * Drives each player-facing job through the engine loop. A test first seeds PlayerPrefs or static
 * fields on top of the cleared state the base class sets, then opens a scene or builds objects by
 * hand. It sends press, wait, touch, goal and similar commands through Do, and finally reads the
 * active scene, shown objects, texts, saved prefs and the captured console log.
 */
using UnityEngine;
using UnityEngine.Purchasing.Extension;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test a job of shared/JOBS.md, started where Unity or a player's click starts it.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void Splash_LoadsTheStartMenuAfterFourSeconds()
	{
		Engine.Begin(Scenes.BuildList);
		// The two waits bracket the four-second mark: the splash is still active at 3.9 seconds
		// and the start menu is loaded at 4.1.
		Do("wait 3.9");
		Assert.Equal("splash", Scene);
		Do("wait 0.2");
		Assert.Equal("startMenu", Scene);
	}

	[Fact]
	public void StartMenu_ResetsTimeOpensLinksSavesTheNameLoadsAndQuits()
	{
		Engine.Begin(Scenes.BuildList);
		SceneManager.LoadScene("startMenu");
		// Time scale is lowered before the menu's first frame, so reading 1 afterwards shows that
		// the menu restored it.
		Time.timeScale = 0.1f;
		Engine.Step(Program.Frame);
		Do("press Like", "press Name");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("Application.OpenURL: https://example.com/", log.ToString());
		Assert.True(PlayerPrefs.HasKey("playerName"));
		Do("press Shop");
		Assert.Equal("shop", Scene);
		// Shop has already left the menu, so the menu is reopened to reach Quit.
		Open("startMenu");
		Do("press Quit");
		Assert.True(Engine.HasQuit);
	}

	[Fact]
	public void Music_TheFirstCopyOutlivesTheMenusAndDiesInALevel()
	{
		Engine.Begin(Scenes.BuildList);
		Do("wait 4.1");
		var music = MusicManager.instance;
		Do("press Play");
		Assert.Equal("AllScenes", Scene);
		Assert.Same(music, MusicManager.instance);
		Assert.True(music);
		// Exactly one root named Music is expected in AllScenes, the same object kept from the
		// start menu.
		Assert.Single(SceneManager.GetActiveScene().GetRootGameObjects(), o => o.name == "Music");
		SceneManager.LoadScene("GamePlay");
		Do("wait 0.1");
		// A destroyed Unity object compares false, so this shows that loading the level removed
		// the kept copy.
		Assert.False(music);
	}

	[Fact]
	public void MenuPanels_ShowCashAndSwitch()
	{
		PlayerPrefs.SetInt("playerCash", 700);
		GameSceneManager.removeAds = 1;
		Open("AllScenes");
		// The cash text carries a leading space, so 700 shows as " 700"; a removeAds of 1 is also
		// saved as adsFree.
		Assert.Equal(" 700", Object.FindObjectOfType<GameSceneManager>().cash.text);
		Assert.Equal(1, PlayerPrefs.GetInt("adsFree"));
		Assert.True(Shown("StartPanel"));
		Do("press Play");
		Assert.True(Shown("Shop"));
		Assert.True(Shown("CashPanel") && !Shown("StartPanel"));
		Do("press AddCash");
		Assert.True(Shown("InAppStore") && Shown("Shop"));
		Do("press Close");
		Assert.False(Shown("InAppStore"));
	}

	[Fact]
	public void RobotShop_EqualCashBuysTheRobot()
	{
		PlayerPrefs.SetInt("playerCash", 500);
		Open("AllScenes");
		// Exactly 500 cash is enough for robot 1: cash drops to 0, firstLocked becomes 1, and Play
		// replaces Buy and the price.
		Do("press Play", "press Right");
		Assert.True(Shown("Buy1") && !Shown("Play1"));
		Do("press Buy1");
		Assert.Equal(0, PlayerPrefs.GetInt("playerCash"));
		Assert.Equal(1, PlayerPrefs.GetInt("firstLocked"));
		Assert.True(Shown("Play1") && !Shown("Buy1") && !Shown("Price1"));
	}

	[Fact]
	public void RobotPicker_WrapsBothWaysAndPicks()
	{
		PlayerPrefs.SetInt("thirdLocked", 1);
		Open("shop");
		// Left from robot 0 wraps to robot 4 and Right wraps back; three more Rights land on robot
		// 3, which thirdLocked made playable.
		Do("press Left");
		Assert.True(Shown("Robot4") && Shown("About4") && !Shown("Robot0") && !Shown("About0"));
		Do("press Right");
		Assert.True(Shown("Robot0") && !Shown("Robot4"));
		Do("press Right", "press Right", "press Right", "press Play3");
		Assert.Equal(3, TruckSwitchManager.SELECTED_TRUCK);
		Assert.True(Shown("LevelSelection") && !Shown("Shop"));
		Open("shop");
		Do("press Back");
		Assert.Equal("startMenu", Scene);
	}

	[Fact]
	public void LevelSelection_LocksLightsScrollsAndStarts()
	{
		PlayerPrefs.SetInt("levelTwo", 1);
		PlayerPrefs.SetInt("levelThere", 1);
		PlayerPrefs.SetInt("levelOneStars", 2);
		// Scene 2 opens the selection panel directly; levelTwo and levelThere unlock up to Level3,
		// so Level4 still has a Lock child.
		GameManager.Scene = 2;
		Open("AllScenes");
		Assert.False(HasLock("Level3"));
		Assert.True(HasLock("Level4"));
		var level1 = Get("Level1").transform;
		// Children 1 to 3 of a level button act as its stars: two saved stars light the first two
		// only.
		Assert.True(level1.GetChild(1).gameObject.activeSelf && level1.GetChild(2).gameObject.activeSelf && !level1.GetChild(3).gameObject.activeSelf);
		Assert.Equal(0.23f, Object.FindObjectOfType<LevelLockManager>().scrolStartElement.horizontalNormalizedPosition, 3);
		Do("press Level4");
		Assert.True(Shown("LevelSelection"));
		// Pressing the locked Level4 changes nothing, while Level3 stores its zero-based index 2
		// and switches to the loading panel.
		Do("press Level3");
		Assert.Equal(2, PlayerPositionManager.currentLevel);
		Assert.True(Shown("Loading") && !Shown("LevelSelection"));
	}

	[Fact]
	public void LoadingPanel_FollowsProgressAndOpensTheLevel()
	{
		GameManager.Scene = 1;
		Open("AllScenes");
		Assert.False(Object.FindObjectOfType<LevelLoader>().Music);
		Do("wait 2");
		float value = Get("Slider").GetComponent<Slider>().value;
		// Two seconds in, the slider sits between 0.4 and 0.5, and the text is that value times
		// 100 followed by a percent sign.
		Assert.InRange(value, 0.4f, 0.5f);
		Assert.Equal(value * 100f + "%", TextOf("Progress"));
		Do("wait 5");
		Assert.Equal("GamePlay", Scene);
	}

	[Fact]
	public void LoadingScene_ShowsAnAdAfterFourSecondsThenOpensTheLevel()
	{
		Open("shop");
		Do("press Play0", "press Level1");
		Assert.False(Object.FindObjectOfType<LoadingManager>().Music);
		Do("wait 3.9");
		Assert.Equal(0, Count("AdMob: mid scene 1"));
		// No ad by 3.9 seconds and exactly one by 5.5 bracket the four-second ad; one more second
		// then opens GamePlay.
		Do("wait 1.6");
		Assert.Equal(1, Count("AdMob: mid scene 1"));
		Assert.Equal("Almost Ready", TextOf("Progress"));
		Assert.True(Get("Slider").GetComponent<Slider>().value > 0.8f);
		Do("wait 1");
		Assert.Equal("GamePlay", Scene);
	}

	[Fact]
	public void InAppStore_RunsAPackOnlyOncePaid()
	{
		Open("AllScenes");
		Do("press Store", "press BuyCoins1500");
		Assert.Equal(0, PlayerPrefs.GetInt("playerCash"));
		Assert.Contains("store answered unpaid", log.ToString());
		// Once coins1500 is marked paid, the same press adds 1500 to both the saved cash and the
		// shown text.
		StandInStore.MarkPaid("coins1500");
		Do("press BuyCoins1500");
		Assert.Equal(1500, PlayerPrefs.GetInt("playerCash"));
		Assert.Equal(" 1500", TextOf("Cash"));
	}

	[Fact]
	public void LevelSetUp_KeepsTheLevelsItemsAndMovesThePlayer()
	{
		PlayerPositionManager.currentLevel = 2;
		Open("GamePlay");
		Assert.Null(Get("Items1"));
		// Level index 2 keeps only Items3 and the Jump and Prone controls; 0.25 seconds after
		// Ready, the player is at x 300.
		Assert.True(Shown("Items3") && Shown("Jump") && Shown("Prone") && !Shown("Crouch") && Shown("BlockOut"));
		Do("press Ready", "wait 0.25");
		Assert.Equal(300, Get("Player").transform.position.x);
		Assert.False(Shown("BlockOut") || Shown("Start1"));
	}

	[Fact]
	public void RobotInLevel_ShowsThePickedModelAndTexture()
	{
		TruckSwitchManager.SELECTED_TRUCK = 2;
		Open("GamePlay");
		// Truck index 2 shows Model3, one above the index, and the other models are removed.
		Assert.True(Shown("Model3"));
		Assert.Null(Get("Model1"));
		Assert.Null(Get("Model2"));
		Assert.Equal("Skin1", Get("Mesh").GetComponent<Renderer>().material.mainTexture.name);
	}

	[Fact]
	public void LevelTimer_CountsDownWhileNotPausedThenTimesUpOnce()
	{
		Open("GamePlay");
		Do("wait 1");
		Assert.Equal("", TextOf("Time"));
		Do("press Ready", "wait 1");
		// One second after Ready the clock reads 00:01:28; a paused stretch of 100 seconds leaves
		// it unchanged.
		Assert.Equal("00:01:28", TextOf("Time"));
		Do("press Pause", "wait 100");
		Assert.Equal("00:01:28", TextOf("Time"));
		Do("press Resume", "wait 100");
		Assert.Equal("Time's UP", TextOf("Time"));
		Assert.True(Shown("TimesUp"));
		Assert.Equal(1, Count("Analytics: Game_Time_Failed Count=1"));
	}

	[Fact]
	public void LevelFlow_ObjectiveCompleteAndNextLevel()
	{
		PlayerPrefs.SetInt("playerCash", 100);
		Open("GamePlay");
		Assert.Equal(Scenes.Settings.levelObjectives[0], TextOf("Objective"));
		Assert.Equal(0.001f, Time.timeScale);
		Do("press Ready", "goal");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("LevelComplete"));
		Assert.Equal("Cash Earned 250", TextOf("CashEarned"));
		// Finishing level 0 with 100 cash earns 250, making 350, and saves three stars.
		Assert.Equal(350, PlayerPrefs.GetInt("playerCash"));
		Assert.Equal(3, PlayerPrefs.GetInt("levelOneStars"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelTwo"));
		Do("press Next");
		Assert.Equal("AllScenes", Scene);
		Assert.Equal(1, PlayerPositionManager.currentLevel);
		Assert.True(Shown("LevelSelection"));
	}

	[Fact]
	public void Pickup_HidesPlaysSpawnsAndGoes()
	{
		Open("GamePlay");
		Do("press Ready", "touch Pickup1");
		var pickup = Get("Pickup1");
		Assert.False(pickup.GetComponent<Renderer>().enabled);
		Assert.True(pickup.GetComponent<AudioSource>().isPlaying);
		Assert.True(Shown("Sparkle(Clone)"));
		Do("wait 0.5");
		Assert.False(pickup);
	}

	[Fact]
	public void Suspension_FollowsTheWheel()
	{
		GameObject body = null;
		Begin(() =>
		{
			var wheel = new GameObject("Wheel");
			wheel.transform.localPosition = new Vector3(0, 2, 0);
			body = new GameObject("Body");
			body.transform.localPosition = new Vector3(1, 0, 3);
			body.AddComponent<CymeVoeSuspension>().wheel = wheel;
		});
		var at = body.transform.localPosition;
		// After one frame, the body keeps x 1 and z 3, and its y becomes 2.32, which is 0.32 above
		// the wheel's y of 2.
		Assert.Equal((1f, 2.32f, 3f), (at.x, at.y, at.z));
	}

	[Fact]
	public void Minimap_RadiusRotationAndMarkerRect()
	{
		GameObject map = null;
		Begin(() =>
		{
			map = new GameObject("Map", typeof(RectTransform));
			((RectTransform)map.transform).sizeDelta = new Vector2(200, 100);
			map.AddComponent<Image>();
			map.AddComponent<InnerMap>();
			map.AddComponent<MapArrow>();
			map.AddComponent<MarkerGroup>();
		});
		// A 200 by 100 rect gives radius 50, and the unit quaternion (0, 0, 0.6, 0.8) becomes the
		// map's rotation unchanged.
		Assert.Equal(50, map.GetComponent<InnerMap>().getMapRadius());
		var turn = new Quaternion(0, 0, 0.6f, 0.8f);
		map.GetComponent<MapArrow>().rotate(turn);
		Assert.Equal(turn, map.transform.rotation);
		Assert.Same(map.transform, map.GetComponent<MarkerGroup>().MarkerGroupRect);
	}

	[Fact]
	public void LevelSettings_TenLevelsSharedByGameAndTimer()
	{
		PlayerPositionManager.currentLevel = 9;
		Open("GamePlay");
		Assert.Equal(10, Scenes.Settings.levelTimes.Length);
		Assert.Equal(10, Scenes.Settings.levelObjectives.Length);
		// Both managers hold the very same mCymeVo object, and level index 9 reads the tenth time
		// and objective.
		Assert.Same(Object.FindObjectOfType<GameManager>().mCymeVo, Object.FindObjectOfType<TimeManager>().mCymeVo);
		Assert.Equal(Scenes.Settings.levelTimes[9], TimeManager.maxTime);
		Assert.Equal(Scenes.Settings.levelObjectives[9], TextOf("Objective"));
	}
}
