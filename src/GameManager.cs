/*
 * Runs the flow of one level. Awake resets the time scale and menus, then picks the objective text
 * for PlayerPositionManager.currentLevel. Start shows that objective with time almost frozen, and
 * play resumes when readForGame or hideObjective is called. The outcome methods timesUpNow,
 * levelFailed and levelComplete each play a sound, show a menu, slow time and log an analytics
 * event; levelComplete also pays cash, saves stars and unlocks the next level in PlayerPrefs.
 * Leaving through restartGame, nextLevel or backToMain sets the static Scene code, which
 * GameSceneManager.Start reads on the next load to choose its panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using Invector.vCharacterController;
using Firebase.Analytics;


public class GameManager : MonoBehaviour {
	/// <summary>
	/// Player controller whose health RevivePlayer restores; if it is left unset, LateUpdate fills
	/// it by searching the scene.
	/// </summary>
	public vThirdPersonController tps;
	public ZenviNia mCymeVo;
	public AudioSource mAudioSource;
	public AudioClip bgMusic, levelCompleteSound, levelFailedSound;
	/// <summary>
	/// Star count taken from TimeManager.givingStars in levelComplete, then shown and saved from
	/// this field.
	/// </summary>
	private int starsRecieved;
	/// <summary>
	/// Star icons, turned on in order; showOnStars needs the star count to be no larger than this
	/// array's length.
	/// </summary>
	public GameObject[] onStars;
	public TimeManager mTimeManager;
	/// <summary>
	/// Set in levelComplete so that any later oppnentWon call no longer slows time.
	/// </summary>
	bool isPlayerReached;
	public PlayerPositionManager mPlayerPosManager;
	public Text cashEarn;
	/// <summary>
	/// Cash total shared with GameSceneManager; it is loaded from the playerCash pref and written
	/// back after every award.
	/// </summary>
	public static int PLAYER_CASH;
	public GameObject pauseMenu, levelFailedMenu, levelCompleteMenu,timesUp;
	public static int isBannerCalled = 0;
	/// <summary>
	/// Panel code for the next load of AllScenes, as GameSceneManager.Start reads it: 0 for the
	/// main menu, 1 for loading, 2 for level selection.
	/// </summary>
	public static int Scene;
	public GameObject objectiveMenu;
	public Text objText;
	public GameObject NoNetworkPanel;
	void Awake(){
		// Time.timeScale persists across scene loads, so a level entered after a pause or fail
		// menu (0.1) would otherwise start slowed.
		Time.timeScale = 1;
		pauseMenu.SetActive (false);
		levelFailedMenu.SetActive (false);
		levelCompleteMenu.SetActive (false);
		objectiveMenu.SetActive (false);
		timesUp.SetActive (false);
		isPlayerReached = false;
		// currentLevel is static and is set before this scene loads, by
		// LevelLockManager.startLevel or by nextLevel.
		objectiveSetter(PlayerPositionManager.currentLevel);
	}
	// Use this for initialization
	void Start () {
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		// Every ad call in this class is gated on the adsFree pref being 0, a value
		// GameSceneManager.Awake writes.
		if (PlayerPrefs.GetInt ("adsFree") == 0) 
		{			
			AdmobScript.Instance.AdmobBannerTopCenter ();
		}

		// The awards in cashEarned add to this saved total.
		PLAYER_CASH = PlayerPrefs.GetInt ("playerCash");
		hideOnStars ();
		// Runs after hideOnStars, so the game starts nearly frozen behind the objective menu with
		// no stars lit.
		showObjectives ();
		mAudioSource.clip = bgMusic;
		mAudioSource.Play ();
	}
	/// <summary>
	/// Searches each frame until a controller exists, so a controller spawned after Start is still
	/// found.
	/// </summary>
	void LateUpdate(){
		if (tps == null) 
		{
			tps = FindObjectOfType<vThirdPersonController> ();
		}
	}

	public void showObjectives(){
		// Uses 0.001 rather than 0, so time moves very slowly while the objective is read; the
		// level timer is stopped separately through the static flag.
		Time.timeScale = 0.001f;
		objectiveMenu.SetActive (true);
		TimeManager.isTimerPaused = true;
	}
	/// <summary>
	/// Ends, like hideObjective alone, with timeScale at 1 and the timer running.
	/// </summary>
	public void readForGame(){
		Time.timeScale = 1;
		hideObjective ();
	}
	public void hideObjective(){
		objectiveMenu.SetActive (false);
		Time.timeScale = 1;
		TimeManager.isTimerPaused = false;
	}
	public void pauseGame(){
		if (PlayerPrefs.GetInt ("adsFree") == 0) 
		{
			AdmobScript.Instance.showPauseAdd ();
		}
		pauseMenu.SetActive (true);
		// Pause and outcome menus slow time to 0.1 instead of stopping it.
		Time.timeScale = 0.1f;
		TimeManager.isTimerPaused = true;
	}

	public void resumeGame(){
		pauseMenu.SetActive (false);
		Time.timeScale = 1;
		TimeManager.isTimerPaused = false;
	}
	public void restartGame(){
		if (PlayerPrefs.GetInt ("adsFree") == 0) 
		{			
			AdmobScript.Instance.showMidScene1Add ();
		}
		// Scene 1 makes the reloaded menu open its loading panel.
		Scene = 1;
		Application.LoadLevel ("AllScenes");
	}
	/// <summary>
	/// Called when time runs out. Like levelFailed, it plays the fail sound and slows time to 0.1,
	/// but it shows the timesUp panel instead of the failed menu.
	/// </summary>
	public void timesUpNow(){
		playLevelFailedSounds ();
		if (PlayerPrefs.GetInt ("adsFree") == 0) {			
			AdmobScript.Instance.showFailAdd ();
		}
		timesUp.SetActive (true);
		Time.timeScale = 0.1f;
		// An event is logged only when currentLevel is 0 to 9, and every branch sends the same
		// event name and value.
		if (PlayerPositionManager.currentLevel == 0) 
		{
			FirebaseAnalytics.LogEvent ("Game_Time_Failed", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 1) 
		{
			FirebaseAnalytics.LogEvent ("Game_Time_Failed", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 2) 
		{
			FirebaseAnalytics.LogEvent ("Game_Time_Failed", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 3) 
		{
			FirebaseAnalytics.LogEvent ("Game_Time_Failed", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 4) 
		{
			FirebaseAnalytics.LogEvent ("Game_Time_Failed", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 5) 
		{
			FirebaseAnalytics.LogEvent ("Game_Time_Failed", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 6) 
		{
			FirebaseAnalytics.LogEvent ("Game_Time_Failed", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 7) 
		{
			FirebaseAnalytics.LogEvent ("Game_Time_Failed", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 8) 
		{
			FirebaseAnalytics.LogEvent ("Game_Time_Failed", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 9) 
		{
			FirebaseAnalytics.LogEvent ("Game_Time_Failed", "Count", 1);
		}
	}
	/// <summary>
	/// Differs from timesUpNow only in the menu it shows and the event name it logs; RevivePlayer
	/// can close this menu again.
	/// </summary>
	public void levelFailed(){
		playLevelFailedSounds ();
		if (PlayerPrefs.GetInt ("adsFree") == 0) 
		{			
			AdmobScript.Instance.showFailAdd ();
		}
		levelFailedMenu.SetActive (true);
		Time.timeScale = 0.1f;
		// Uses the same level range and single event as timesUpNow, under the Game_Failed name.
		if (PlayerPositionManager.currentLevel == 0) 
		{
			FirebaseAnalytics.LogEvent ("Game_Failed", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 1) 
		{
			FirebaseAnalytics.LogEvent ("Game_Failed", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 2) 
		{
			FirebaseAnalytics.LogEvent ("Game_Failed", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 3) 
		{
			FirebaseAnalytics.LogEvent ("Game_Failed", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 4) 
		{
			FirebaseAnalytics.LogEvent ("Game_Failed", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 5) 
		{
			FirebaseAnalytics.LogEvent ("Game_Failed", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 6) 
		{
			FirebaseAnalytics.LogEvent ("Game_Failed", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 7) 
		{
			FirebaseAnalytics.LogEvent ("Game_Failed", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 8) 
		{
			FirebaseAnalytics.LogEvent ("Game_Failed", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 9) 
		{
			FirebaseAnalytics.LogEvent ("Game_Failed", "Count", 1);
		}
	}
	public void oppnentWon(){
		// Slows play to 0.3 only while the player has not completed the level; after levelComplete
		// it does nothing.
		if(!isPlayerReached)
		{
			Time.timeScale = 0.3f;
		}
	}
	public void levelComplete(){
		if (PlayerPrefs.GetInt ("adsFree") == 0) 
		{			
			AdmobScript.Instance.showSuccessAdd ();
		}
		playLevelCompleteSounds ();
		levelCompleteMenu.SetActive (true);
		cashEarned (PlayerPositionManager.currentLevel);
		isPlayerReached = true;
		// starsRecieved has to be set here, before showOnStars and savingStartToPrefs, because
		// both of them read it.
		starsRecieved = mTimeManager.givingStars ();
		showOnStars (starsRecieved);
		savingStartToPrefs (PlayerPositionManager.currentLevel);
		// Unlocks the next level; nextLevel later calls unlockLevels with the same index, which
		// writes the same flag again.
		unlockLevels (PlayerPositionManager.currentLevel);
		if (PlayerPositionManager.currentLevel == 0) 
		{
			FirebaseAnalytics.LogEvent ("Game_Complete", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 1) 
		{
			FirebaseAnalytics.LogEvent ("Game_Complete", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 2) 
		{
			FirebaseAnalytics.LogEvent ("Game_Complete", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 3) 
		{
			FirebaseAnalytics.LogEvent ("Game_Complete", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 4) 
		{
			FirebaseAnalytics.LogEvent ("Game_Complete", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 5) 
		{
			FirebaseAnalytics.LogEvent ("Game_Complete", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 6) 
		{
			FirebaseAnalytics.LogEvent ("Game_Complete", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 7) 
		{
			FirebaseAnalytics.LogEvent ("Game_Complete", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 8) 
		{
			FirebaseAnalytics.LogEvent ("Game_Complete", "Count", 1);
		}
		else if (PlayerPositionManager.currentLevel == 9) 
		{
			FirebaseAnalytics.LogEvent ("Game_Complete", "Count", 1);
		}
	}
	public void playLevelCompleteSounds(){
		mAudioSource.clip = levelCompleteSound;
		mAudioSource.Play ();
		// Setting loop after Play still takes effect while the clip is playing, so the result
		// sound plays once.
		mAudioSource.loop = false;
	}
	public void playLevelFailedSounds(){
		mAudioSource.clip = levelFailedSound;
		mAudioSource.Play ();
		mAudioSource.loop = false;
	}

	/// <summary>
	/// Turns on the first number icons; the icons beyond that count keep the off state hideOnStars
	/// gave them in Start.
	/// </summary>
	void showOnStars(int number){
		for (int a = 0; a < number; a++) {
			onStars [a].SetActive (true);
		}
	}

	void hideOnStars(){
		for (int a = 0; a < onStars.Length; a++) {
			onStars [a].SetActive (false);
		}
	}
	/// <summary>
	/// The keys match those LevelLockManager.gettingStarValues reads. The new count replaces any
	/// earlier one, even a higher one, and an index outside 0 to 9 saves nothing.
	/// </summary>
	void savingStartToPrefs(int number){
		switch(number)
		{
		case 0:
			PlayerPrefs.SetInt ("levelOneStars", starsRecieved);
			break;
		case 1:
			PlayerPrefs.SetInt ("levelTwoStars", starsRecieved);
			break;
		case 2:
			PlayerPrefs.SetInt ("levelThreeStars", starsRecieved);
			break;
		case 3:
			PlayerPrefs.SetInt ("levelFourStars", starsRecieved);
			break;
		case 4:
			PlayerPrefs.SetInt ("levelFiveStars", starsRecieved);
			break;
		case 5:
			PlayerPrefs.SetInt ("levelSixStars", starsRecieved);
			break;
		case 6:
			PlayerPrefs.SetInt ("levelSevenStars", starsRecieved);
			break;
		case 7:
			PlayerPrefs.SetInt ("levelEightStars", starsRecieved);
			break;
		case 8:
			PlayerPrefs.SetInt ("levelNineStars", starsRecieved);
			break;
		case 9:
			PlayerPrefs.SetInt ("levelTenStars", starsRecieved);
			break;
		}
	}

	/// <summary>
	/// Case n reads levelObjectives[n], so the asset needs ten entries for the last level to have
	/// text; any other index leaves objText unchanged.
	/// </summary>
	void objectiveSetter(int number){
		switch(number)
		{
		case 0:
			objText.text = mCymeVo.levelObjectives[0];
			break;
		case 1:
			objText.text = mCymeVo.levelObjectives[1];
			break;
		case 2:
			objText.text = mCymeVo.levelObjectives[2];
			break;
		case 3:
			objText.text = mCymeVo.levelObjectives[3];
			break;
		case 4:
			objText.text = mCymeVo.levelObjectives[4];
			break;
		case 5:
			objText.text = mCymeVo.levelObjectives[5];
			break;
		case 6:
			objText.text = mCymeVo.levelObjectives[6];
			break;
		case 7:
			objText.text = mCymeVo.levelObjectives[7];
			break;
		case 8:
			objText.text = mCymeVo.levelObjectives[8];
			break;
		case 9:
			objText.text = mCymeVo.levelObjectives[9];
			break;
		}
	}

	/// <summary>
	/// Completing level n sets the flag key of level n+1 to 1, and level 9 has no next flag.
	/// LevelLockManager.Awake reads these exact keys, including the spelling levelThere.
	/// </summary>
	void unlockLevels(int number){
		switch(number)
		{
		case 0:
			PlayerPrefs.SetInt ("levelTwo", 1);
			break;
		case 1:
			PlayerPrefs.SetInt ("levelThere", 1);
			break;
		case 2:
			PlayerPrefs.SetInt ("levelFour", 1);
			break;
		case 3:
			PlayerPrefs.SetInt ("levelFive", 1);
			break;
		case 4:
			PlayerPrefs.SetInt ("levelSix", 1);
			break;
		case 5:
			PlayerPrefs.SetInt ("levelSeven", 1);
			break;
		case 6:
			PlayerPrefs.SetInt ("levelEight", 1);
			break;
		case 7:
			PlayerPrefs.SetInt ("levelNine", 1);
			break;
		case 8:
			PlayerPrefs.SetInt ("levelTen", 1);
			break;
		}
	}

	/// <summary>
	/// Rewards for levels 0 to 9 are 250, 300, 300, 350, 400, 400, 450, 500, 700 and 1000. For
	/// example, finishing level 3 with 1000 saved leaves PLAYER_CASH and the pref at 1350. Any
	/// other index pays nothing and leaves the text unchanged.
	/// </summary>
	void cashEarned(int number){
		switch(number)
		{
		case 0:
			cashEarn.text = "Cash Earned " + 250;
			PLAYER_CASH += 250;
			PlayerPrefs.SetInt ("playerCash", PLAYER_CASH);
			break;
		case 1:
			cashEarn.text = "Cash Earned " + 300;
			PLAYER_CASH += 300;
			PlayerPrefs.SetInt ("playerCash", PLAYER_CASH);
			break;
		case 2:
			cashEarn.text = "Cash Earned " + 300;
			PLAYER_CASH += 300;
			PlayerPrefs.SetInt ("playerCash", PLAYER_CASH);
			break;
		case 3:
			cashEarn.text = "Cash Earned " + 350;
			PLAYER_CASH += 350;
			PlayerPrefs.SetInt ("playerCash", PLAYER_CASH);
			break;
		case 4:
			cashEarn.text = "Cash Earned " + 400;
			PLAYER_CASH += 400;
			PlayerPrefs.SetInt ("playerCash", PLAYER_CASH);
			break;
		case 5:
			cashEarn.text = "Cash Earned " + 400;
			PLAYER_CASH += 400;
			PlayerPrefs.SetInt ("playerCash", PLAYER_CASH);
			break;
		case 6:
			cashEarn.text = "Cash Earned " + 450;
			PLAYER_CASH += 450;
			PlayerPrefs.SetInt ("playerCash", PLAYER_CASH);
			break;
		case 7:
			cashEarn.text = "Cash Earned " + 500;
			PLAYER_CASH += 500;
			PlayerPrefs.SetInt ("playerCash", PLAYER_CASH);
			break;
		case 8:
			cashEarn.text = "Cash Earned " + 700;
			PLAYER_CASH += 700;
			PlayerPrefs.SetInt ("playerCash", PLAYER_CASH);
			break;
		case 9:
			cashEarn.text = "Cash Earned " + 1000;
			PLAYER_CASH += 1000;
			PlayerPrefs.SetInt ("playerCash", PLAYER_CASH);
			break;
		}
	}
	public void nextLevel(){
		// Scene 2 makes the reloaded menu open level selection rather than starting the next level
		// directly.
		Scene = 2;
		if (PlayerPrefs.GetInt ("adsFree") == 0) 
		{			
			AdmobScript.Instance.showMidScene2Add ();
		}
		mTimeManager.setPlayerCash ();
		levelCompleteMenu.SetActive (false);
		Time.timeScale = 1;
		unlockLevels (PlayerPositionManager.currentLevel);
		// The increment comes after unlockLevels, so the unlock uses the finished level's index.
		PlayerPositionManager.currentLevel++;
		Application.LoadLevel ("AllScenes");
	}
	public void backToMain(){
		if (PlayerPrefs.GetInt ("adsFree") == 0) 
		{
			AdmobScript.Instance.showMainMenuAdd ();
		}
		// Scene 0 makes the reloaded menu show the start panel.
		Scene = 0;
		Application.LoadLevel ("AllScenes");
	}
	public void ShowRewardedVideo()
	{
		
		// If the placement is not ready, nothing happens and the failed menu stays up.
		if (Advertisement.IsReady ("armytrainingrewarded")) {
			ShowOptions opts = new ShowOptions () {
				resultCallback = HandleShowResult
			};
			Advertisement.Show ("armytrainingrewarded", opts);
		} 
	}

	/// <summary>
	/// Only a finished view revives the player; a skipped or failed view only logs a message.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			RevivePlayer ();
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}
	public void NetworkError()
	{
		NoNetworkPanel.SetActive (true);
	}
	/// <summary>
	/// Needs tps to be set, which LateUpdate does once a controller exists. It restores health to
	/// 100, closes the failed and network panels, and resumes normal time and the timer.
	/// </summary>
	public void RevivePlayer(){
		
		tps.ChangeHealth(100);
		levelFailedMenu.SetActive (false);
		NoNetworkPanel.SetActive (false);
		Time.timeScale = 1;
		TimeManager.isTimerPaused = false;
		FirebaseAnalytics.LogEvent ("Rewarded_Clicked", "Count", 1);
	}

	public void PressOk()
	{
		NoNetworkPanel.SetActive (false);

	}

}
