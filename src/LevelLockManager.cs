/*
 * Sets up the level selection panel from PlayerPrefs. Awake reads the nine unlock flags and ten
 * star counts. Start copies the flags into levelLocks, disables the buttons of locked levels,
 * destroys child 1 of unlocked ones, scrolls the list and lights each level's star icons.
 * startLevel stores the chosen level in PlayerPositionManager.currentLevel and swaps to the
 * loading panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;
public class LevelLockManager : MonoBehaviour {
	public ScrollRect scrolStartElement;
	public GameObject[] OnStarsLevelOne;
	public GameObject[] OnStarsLevelTwo;
	public GameObject[] OnStarsLevelThree;
	public GameObject[] OnStarsLevelFour;
	public GameObject[] OnStarsLevelFive;
	public GameObject[] OnStarsLevelSix;
	public GameObject[] OnStarsLevelSeven;
	public GameObject[] OnStarsLevelEight;
	public GameObject[] OnStarsLevelNine;
	public GameObject[] OnStarsLevelTen;
	int levelOneStars, levelTwoStars, levelThreeStars, levelFourStars, levelFiveStars;
	int levelSixStars, levelSevenStars, levelEightStars, levelNineStars, levelTenStars;
	/// <summary>
	/// Unlock flags for the keys levelTwo through levelTen: 1 once GameManager.unlockLevels has
	/// written them, 0 if the key was never set.
	/// </summary>
	int levelTwo, levelThere, levelFour, levelFive, levelSix, levelSeven,levelEight,levelNine,levelTen;
	/// <summary>
	/// levelLocks[i] gates buttons[i], so buttons needs at least nine entries, with index 0 being
	/// the button for the levelTwo flag.
	/// </summary>
	int[] levelLocks = new int[9];
	public GameObject[] buttons;
	public GameObject loadingScene, levelSelectionScene;
	void Awake(){
		levelTwo = PlayerPrefs.GetInt ("levelTwo");
		levelThere = PlayerPrefs.GetInt ("levelThere");
		levelFour = PlayerPrefs.GetInt ("levelFour");
		levelFive = PlayerPrefs.GetInt ("levelFive");
		levelSix = PlayerPrefs.GetInt ("levelSix");
		levelSeven = PlayerPrefs.GetInt ("levelSeven");
		levelEight = PlayerPrefs.GetInt ("levelEight");
		levelNine = PlayerPrefs.GetInt ("levelNine");
		levelTen = PlayerPrefs.GetInt ("levelTen");
		gettingStarValues ();
	}
	// Use this for initialization
	void Start () {
		
		levelLocks [0] = levelTwo;
		levelLocks [1] = levelThere;
		levelLocks [2] = levelFour;
		levelLocks [3] = levelFive;
		levelLocks [4] = levelSix;
		levelLocks [5] = levelSeven;
		levelLocks [6] = levelEight;
		levelLocks [7] = levelNine;
		levelLocks [8] = levelTen;
		lockUnlock ();
		allLevelStars ();
	}
	/// <summary>
	/// The scroll position is recomputed for every interactable button, so the last one in the loop
	/// wins; if that is index 2, the position is (2 + 1.3) / 10 = 0.33. An unlocked button keeps
	/// whatever interactable state it already had.
	/// </summary>
	void lockUnlock(){
		for (int i = 0; i < levelLocks.Length; i++) {
			int currentLock = levelLocks [i];
			if (currentLock == 0) {
				buttons [i].transform.GetComponent<Button> ().interactable = false;
			} else {
				// Every unlocked button must have a child at index 1; the destroyed object
				// disappears at the end of the frame.
				Destroy (buttons [i].transform.GetChild (1).gameObject);
			}
			if (buttons [i].transform.GetComponent<Button> ().interactable == true) {
				float totalNoOfElements = i + 1.3f;
				scrolStartElement.horizontalNormalizedPosition = totalNoOfElements / 10;
			}
		}
	}
	public void startLevel(int levelNumber){
		if (PlayerPrefs.GetInt ("adsFree") == 0) 
		{			
			AdmobScript.Instance.showFinalAdd ();
		}
		// GameManager reads this static level index when the level scene awakes.
		PlayerPositionManager.currentLevel = levelNumber;
		loadingScene.SetActive (true);
		levelSelectionScene.SetActive (false);
		// Each level from 0 to 9 logs its own Selected_Level event, numbered from 1.
		if (PlayerPositionManager.currentLevel == 0) {
			FirebaseAnalytics.LogEvent ("Selected_Level1", "Count", 1);
		} else if (PlayerPositionManager.currentLevel == 1) {
			FirebaseAnalytics.LogEvent ("Selected_Level2", "Count", 1);
		} else if (PlayerPositionManager.currentLevel == 2) {
			FirebaseAnalytics.LogEvent ("Selected_Level3", "Count", 1);
		} else if (PlayerPositionManager.currentLevel == 3) {
			FirebaseAnalytics.LogEvent ("Selected_Level4", "Count", 1);
		} else if (PlayerPositionManager.currentLevel == 4) {
			FirebaseAnalytics.LogEvent ("Selected_Level5", "Count", 1);
		} else if (PlayerPositionManager.currentLevel == 5) {
			FirebaseAnalytics.LogEvent ("Selected_Level6", "Count", 1);
		} else if (PlayerPositionManager.currentLevel == 6) {
			FirebaseAnalytics.LogEvent ("Selected_Level7", "Count", 1);
		} else if (PlayerPositionManager.currentLevel == 7) {
			FirebaseAnalytics.LogEvent ("Selected_Level8", "Count", 1);
		} else if (PlayerPositionManager.currentLevel == 8) {
			FirebaseAnalytics.LogEvent ("Selected_Level9", "Count", 1);
		} else if (PlayerPositionManager.currentLevel == 9) {
			FirebaseAnalytics.LogEvent ("Selected_Level10", "Count", 1);
		}
	}
	public void backToMain(){
		Application.LoadLevel ("startMenu");
	}
	/// <summary>
	/// The keys match those GameManager.savingStartToPrefs writes; a level that was never completed
	/// reads 0 and shows no stars.
	/// </summary>
	void gettingStarValues(){
		levelOneStars = PlayerPrefs.GetInt ("levelOneStars");
		levelTwoStars = PlayerPrefs.GetInt ("levelTwoStars");
		levelThreeStars = PlayerPrefs.GetInt ("levelThreeStars");
		levelFourStars = PlayerPrefs.GetInt ("levelFourStars");
		levelFiveStars = PlayerPrefs.GetInt ("levelFiveStars");
		levelSixStars = PlayerPrefs.GetInt ("levelSixStars");
		levelSevenStars = PlayerPrefs.GetInt ("levelSevenStars");
		levelEightStars = PlayerPrefs.GetInt ("levelEightStars");
		levelNineStars = PlayerPrefs.GetInt ("levelNineStars");
		levelTenStars = PlayerPrefs.GetInt ("levelTenStars");
	}
	void allLevelStars(){
		starRecieved (OnStarsLevelOne, levelOneStars);
		starRecieved (OnStarsLevelTwo, levelTwoStars);
		starRecieved (OnStarsLevelThree, levelThreeStars);
		starRecieved (OnStarsLevelFour, levelFourStars);
		starRecieved (OnStarsLevelFive, levelFiveStars);
		starRecieved (OnStarsLevelSix, levelSixStars);
		starRecieved (OnStarsLevelSeven, levelSevenStars);
		starRecieved (OnStarsLevelEight, levelEightStars);
		starRecieved (OnStarsLevelNine, levelNineStars);
		starRecieved (OnStarsLevelTen, levelTenStars);
	}
	/// <summary>
	/// Turns on the first number icons of the array; number must not exceed the array's length.
	/// </summary>
	public void starRecieved(GameObject[] OnStarsArray, int number){
		for (int i = 0; i < number; i++) {
			OnStarsArray [i].SetActive (true);
		}
	}
	public void backToShop(){
		Application.LoadLevel ("shop");
	}
}
