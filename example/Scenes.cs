// The game's build list, each scene laid out in code as the Unity editor would have laid it out: its
// objects, the src/ components on them, their public fields and their first active states.
using System;
using System.IO;
using System.Text.Json;
using Invector;
using Invector.vCharacterController;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Order is the build index: Engine.Begin loads entry 0, splash, first, and scene names are
	/// matched against these case-insensitively.
	/// </summary>
	public static readonly (string name, Action build)[] BuildList =
	{
		("splash", Splash), ("startMenu", StartMenu), ("AllScenes", AllScenes), ("shop", Shop), ("GamePlay", GamePlay),
	};

	/// <summary>The level settings asset, loaded once from ZenviNia.json and shared by every scene.</summary>
	public static ZenviNia Settings => ZenviNia.instance ??= JsonSerializer.Deserialize<ZenviNia>(
		File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ZenviNia.json")), new JsonSerializerOptions { IncludeFields = true });

	/// <summary>
	/// New objects are roots unless a parent is given; those created while a scene is being built
	/// are not awoken until the whole scene exists.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var o = new GameObject(name);
		o.transform.SetParent(parent?.transform);
		o.SetActive(active);
		return o;
	}

	static Text Label(string name, GameObject parent, string text = "")
	{
		var label = Obj(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The listener is added at once, but for an inactive button it only runs after the object and
	/// every parent are active, since OnPointerClick checks activeInHierarchy.
	/// </summary>
	static GameObject Btn(string name, GameObject parent, UnityAction click, bool active = true)
	{
		var o = Obj(name, parent, active);
		o.AddComponent<Button>().onClick.AddListener(click);
		return o;
	}

	/// <summary>
	/// Mono at 44100 samples a second, so the clip lasts exactly the given seconds: Clip("Coin",
	/// 0.5f) has 22050 samples and lasts 0.5 s, which is how long AudioSource reports isPlaying.
	/// </summary>
	static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

	static GameObject Music()
	{
		var music = Obj("Music");
		music.AddComponent<MusicManager>();
		music.AddComponent<AudioSource>();
		return music;
	}

	static void Splash() => Obj("Splash").AddComponent<SplashManager>();

	static void StartMenu()
	{
		var menu = Obj("StartMenu").AddComponent<MainMenuManager>();
		Btn("Play", menu.gameObject, () => menu.gotoLevel("AllScenes"));
		Btn("Shop", menu.gameObject, () => menu.gotoLevel("shop"));
		Btn("Like", menu.gameObject, () => menu.openThisLink("https://example.com/"));
		Btn("Name", menu.gameObject, menu.getUserName);
		Btn("Quit", menu.gameObject, menu.quitGame);
		Music();
	}

	/// <summary>The shop, level selection and loading panels, built alike in AllScenes and shop.</summary>
	static (SelectionManager selection, LevelLockManager levels, GameObject loading, Slider slider, Text progress) Panels(GameObject canvas, bool shopActive)
	{
		// shopActive decides whether the shop panel shows from the start: true in shop, false in
		// AllScenes.
		var shop = Obj("Shop", canvas, shopActive);
		var selection = shop.AddComponent<SelectionManager>();
		var locks = shop.AddComponent<ObjectLockManager>();
		locks.plyerCash = Label("Coins", shop);
		locks.ObjectHolder = Obj("RobotHolder", shop);
		Btn("Left", locks.ObjectHolder, selection.moveLeft);
		Btn("Right", locks.ObjectHolder, selection.moveRight);
		// Slot 0 is the free robot: it has no buy action and a price of 0, and below it gets no
		// Buy button or price label, so buy[0] and price[0] stay null.
		UnityAction[] buys = { null, locks.BuyObjectOne, locks.BuyObjectTwo, locks.BuyObjectThree, locks.BuyObjectFour };
		int[] prices = { 0, 500, 1000, 2000, 3000 };
		GameObject[] buy = new GameObject[5], play = new GameObject[5], price = new GameObject[5];
		selection.vehicles = new GameObject[5];
		selection.descriptions = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// n is copied on each pass so each lambda keeps its own index; capturing i would hand
			// every Play button the final value 5.
			int n = i;
			// Only robot 0 and its description start active; the other four are hidden.
			var robot = selection.vehicles[i] = Obj("Robot" + i, locks.ObjectHolder, i == 0);
			selection.descriptions[i] = Label("About" + i, locks.ObjectHolder, "Robot " + i + ": " + (i == 0 ? "free" : prices[i] + " coins")).gameObject;
			selection.descriptions[i].SetActive(i == 0);
			play[i] = Btn("Play" + i, robot, () => selection.vehiclesSelection(n));
			if (i == 0) continue;
			buy[i] = Btn("Buy" + i, robot, buys[i]);
			price[i] = Label("Price" + i, robot, "" + prices[i]).gameObject;
		}
		(locks.ObjectOnePrice, locks.ObjectTwoPrice, locks.ObjectThirdPrice, locks.ObjectFourPrice) = (prices[1], prices[2], prices[3], prices[4]);
		(locks.buyBTN1, locks.buyBTN2, locks.buyBTN3, locks.buyBTN4) = (buy[1], buy[2], buy[3], buy[4]);
		(locks.playBTN1, locks.playBTN2, locks.playBTN3, locks.playBTN4) = (play[1], play[2], play[3], play[4]);
		(locks.priceBTN1, locks.priceBTN2, locks.priceBTN3, locks.priceBTN4) = (price[1], price[2], price[3], price[4]);
		// The out-of-cash message starts hidden, and its OK button calls backToSelection.
		locks.outOfCash = Obj("OutOfCash", shop, false);
		Label("Message", locks.outOfCash, "Not enough cash");
		Btn("OK", locks.outOfCash, locks.backToSelection);

		var levelPanel = Obj("LevelSelection", canvas, false);
		var levels = levelPanel.AddComponent<LevelLockManager>();
		levels.scrolStartElement = levelPanel.AddComponent<ScrollRect>();
		// buttons holds levels 2 to 10 at index level minus 2, e.g. Level3 at buttons[1]; level 1
		// has no Lock child and no entry.
		levels.buttons = new GameObject[9];
		var stars = new GameObject[10][];
		for (int i = 0; i < 10; i++)
		{
			int n = i;
			// startLevel gets a zero-based index: Level1 passes 0, Level10 passes 9.
			var level = Btn("Level" + (i + 1), levelPanel, () => levels.startLevel(n));
			Label("Label", level, "" + (i + 1));
			if (i > 0)
			{
				Obj("Lock", level);
				levels.buttons[i - 1] = level;
			}
			// Three hidden stars per level, one array for each of the ten levels.
			stars[i] = new[] { Obj("Star1", level, false), Obj("Star2", level, false), Obj("Star3", level, false) };
		}
		(levels.OnStarsLevelOne, levels.OnStarsLevelTwo, levels.OnStarsLevelThree, levels.OnStarsLevelFour, levels.OnStarsLevelFive) =
			(stars[0], stars[1], stars[2], stars[3], stars[4]);
		(levels.OnStarsLevelSix, levels.OnStarsLevelSeven, levels.OnStarsLevelEight, levels.OnStarsLevelNine, levels.OnStarsLevelTen) =
			(stars[5], stars[6], stars[7], stars[8], stars[9]);

		var loading = Obj("Loading", canvas, false);
		selection.ShopScene = shop;
		// The selection manager and the level manager share the one level selection panel.
		selection.levelSelectionScene = levels.levelSelectionScene = levelPanel;
		levels.loadingScene = loading;
		// The Slider and the Progress label go under the loading panel and are returned for
		// whichever loader component the caller adds.
		return (selection, levels, loading, Obj("Slider", loading).AddComponent<Slider>(), Label("Progress", loading));
	}

	static void AllScenes()
	{
		var canvas = Obj("Canvas");
		var menus = canvas.AddComponent<GameSceneManager>();
		var music = Music();
		// The start panel begins hidden, as do all the other panels in this scene.
		menus.StartMenuScene = Obj("StartPanel", canvas, false);
		Btn("Play", menus.StartMenuScene, menus.goToShop);
		Btn("Store", menus.StartMenuScene, menus.goToInApp);
		var panels = Panels(canvas, false);
		// Both back buttons are named Back; GameObject.Find skips inactive objects, so "press
		// Back" reaches the one in the open panel, or the first one created if both are open.
		Btn("Back", panels.selection.gameObject, menus.MainMenu);
		Btn("Back", panels.levels.gameObject, menus.goToShop);
		menus.ShopScene = panels.selection.gameObject;
		menus.levelSelectionScene = panels.levels.gameObject;
		menus.loadingScene = panels.loading;
		// LevelLoader lives on the loading panel and is set to load GamePlay, using this scene's
		// music object.
		var loader = panels.loading.AddComponent<LevelLoader>();
		(loader.sceneName, loader.loadingScreen, loader.loadingSlider, loader.progressText, loader.Music) =
			("GamePlay", panels.loading, panels.slider, panels.progress, music);

		menus.cashPanel = Obj("CashPanel", canvas, false);
		menus.cash = Label("Cash", menus.cashPanel);
		Btn("AddCash", menus.cashPanel, menus.goToInApp);

		menus.INNAPPScene = Obj("InAppStore", canvas, false);
		var store = menus.INNAPPScene.AddComponent<InnAppManager>();
		store.CashEarn = menus.cash;
		var products = new (string id, UnityAction bought)[]
		{
			("Coins1500", store.Purchased1500Coins), ("Coins2500", store.Purchased2500Coins), ("Coins5000", store.Purchased5000Coins),
			("Coins10000", store.Purchased10000Coins), ("AllLevels", store.PurchasedAllLevels), ("RemoveAds", store.PurchasedRemoveAds),
			("Robots", store.PurchasedRobots), ("Everything", store.PurchasedEverything),
		};
		foreach (var (id, bought) in products)
		{
			// Each product button also gets a plain Button, because IAPButton hooks its purchase
			// onto that Button's click when it awakes.
			var o = Obj("Buy" + id, menus.INNAPPScene);
			o.AddComponent<Button>();
			var iap = o.AddComponent<IAPButton>();
			// Product ids are lower-cased, e.g. Coins1500 becomes coins1500, while the object
			// keeps the name BuyCoins1500; a paid mark must use the lower-case id.
			iap.productId = id.ToLowerInvariant();
			iap.onPurchaseComplete.AddListener(bought);
		}
		Btn("Close", menus.INNAPPScene, menus.backFromInapp);
	}

	static void Shop()
	{
		var canvas = Obj("Canvas");
		var panels = Panels(canvas, true);
		Btn("Back", panels.selection.gameObject, panels.selection.backToMain);
		Btn("Back", panels.levels.gameObject, panels.levels.backToShop);
		Btn("Home", panels.levels.gameObject, panels.levels.backToMain);
		// The shop scene loads GamePlay through LoadingManager rather than LevelLoader, and brings
		// its own Music object.
		var loader = panels.loading.AddComponent<LoadingManager>();
		(loader.LevelName, loader.loadingSlider, loader.loadingText, loader.Music) = ("GamePlay", panels.slider, panels.progress, Music());
	}

	static void GamePlay()
	{
		var canvas = Obj("Canvas");
		var game = Obj("GameManager").AddComponent<GameManager>();
		var timer = Obj("TimeManager").AddComponent<TimeManager>();
		var positions = Obj("PlayerPositionManager").AddComponent<PlayerPositionManager>();
		var robots = Obj("TruckSwitchManager").AddComponent<TruckSwitchManager>();
		// Both managers get the same settings object, read from ZenviNia.json on first use.
		game.mCymeVo = timer.mCymeVo = Settings;
		game.mAudioSource = game.gameObject.AddComponent<AudioSource>();
		(game.bgMusic, game.levelCompleteSound, game.levelFailedSound) = (Clip("Music", 60), Clip("Complete", 2), Clip("Failed", 2));
		(game.mTimeManager, game.mPlayerPosManager, timer.mGameManager, positions.mGameManager) = (timer, positions, game, game);

		timer.timeText = Label("Time", canvas);
		Btn("Pause", canvas, game.pauseGame);
		// Jump, Prone and Crouch are registered with a null listener, so pressing them runs no
		// handler.
		positions.JumpBTN = Btn("Jump", canvas, null);
		positions.ProneBTN = Btn("Prone", canvas, null);
		positions.CrouchBTN = Btn("Crouch", canvas, null);
		game.objectiveMenu = Obj("Objectives", canvas);
		game.objText = Label("Objective", game.objectiveMenu);
		Btn("Ready", game.objectiveMenu, game.readForGame);
		game.pauseMenu = Obj("PauseMenu", canvas);
		Btn("Resume", game.pauseMenu, game.resumeGame);
		game.levelFailedMenu = Obj("LevelFailed", canvas);
		Btn("Revive", game.levelFailedMenu, game.ShowRewardedVideo);
		game.timesUp = Obj("TimesUp", canvas);
		game.levelCompleteMenu = Obj("LevelComplete", canvas);
		game.cashEarn = Label("CashEarned", game.levelCompleteMenu);
		game.onStars = new[] { Obj("Star1", game.levelCompleteMenu), Obj("Star2", game.levelCompleteMenu), Obj("Star3", game.levelCompleteMenu) };
		Btn("Next", game.levelCompleteMenu, game.nextLevel);
		// Each of the four menus gets its own Restart and Home buttons; because the names are
		// equal, press reaches the first active one in creation order.
		foreach (var menu in new[] { game.pauseMenu, game.levelFailedMenu, game.timesUp, game.levelCompleteMenu })
		{
			Btn("Restart", menu, game.restartGame);
			Btn("Home", menu, game.backToMain);
		}
		game.NoNetworkPanel = Obj("NoNetwork", canvas, false);
		Label("Message", game.NoNetworkPanel, "No network");
		Btn("Ok", game.NoNetworkPanel, game.PressOk);
		positions.blockOut = Obj("BlockOut", canvas);

		// Players is a root object outside the canvas; the player and its three hidden models sit
		// under it.
		positions.playerHolder = Obj("Players");
		var player = Obj("Player", positions.playerHolder);
		player.tag = "Player";
		game.tps = player.AddComponent<vThirdPersonController>();
		// This Collider is the one the touch command passes to OnTriggerEnter.
		player.AddComponent<Collider>();
		(robots.p1, robots.p2, robots.p3) = (Obj("Model1", player, false), Obj("Model2", player, false), Obj("Model3", player, false));
		// Mesh, under the third model, carries the Renderer; the three textures are named Skin0 to
		// Skin2.
		robots.mesh = Obj("Mesh", robots.p3);
		robots.mesh.AddComponent<Renderer>();
		robots.texture = new[] { new Texture { name = "Skin0" }, new Texture { name = "Skin1" }, new Texture { name = "Skin2" } };

		positions.playerPositions = new GameObject[10];
		positions.levelItems = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			positions.playerPositions[i] = Obj("Start" + (i + 1));
			// Start points sit 100 units apart on x: Start1 at 100, Start10 at 1000.
			positions.playerPositions[i].transform.position = new Vector3(100 * (i + 1), 0, 0);
			positions.levelItems[i] = Obj("Items" + (i + 1));
		}
		// Sparkle sits under an inactive Prefabs root, so it is never active in the hierarchy, and
		// neither Find nor look shows it.
		var sparkle = Obj("Sparkle", Obj("Prefabs", null, false));
		for (int i = 1; i <= 2; i++)
		{
			var pickup = Obj("Pickup" + i);
			// The two pickups stand at x 10 and 20, z 5, each with its own coin clip and the
			// shared Sparkle.
			pickup.transform.position = new Vector3(10 * i, 0, 5);
			pickup.AddComponent<Renderer>();
			pickup.AddComponent<AudioSource>();
			var item = pickup.AddComponent<vPickupItem>();
			(item._audioClip, item._particle) = (Clip("Coin", 0.5f), sparkle);
		}
	}
}
