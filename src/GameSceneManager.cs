/*
 * Switches between the menu panels of one scene by activating one panel and deactivating the
 * others. Awake loads the shared cash total and writes the adsFree pref from removeAds. Start then
 * picks the first panel from GameManager.Scene, the code set by whichever level was left last.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class GameSceneManager : MonoBehaviour {
	public GameObject StartMenuScene;
	public GameObject ShopScene;
	public GameObject levelSelectionScene;
	public GameObject loadingScene;
	public GameObject cashPanel;
	public GameObject INNAPPScene;
	/// <summary>
	/// Copied into the adsFree pref on every Awake; the ad checks in these classes read that pref.
	/// </summary>
	public static int removeAds = 0;
	public Text cash;
	public void Awake(){
		GameManager.PLAYER_CASH = PlayerPrefs.GetInt ("playerCash");
		cash.text = " " + GameManager.PLAYER_CASH;
		PlayerPrefs.SetInt ("adsFree", removeAds);
		cashPanel.SetActive (false);
	}
	// Use this for initialization
	void Start () 
	{
		// Scene 0, which is also the default value of a static int, shows the start menu, while 1
		// and 2 show loading and level selection. Any value outside 0 to 2 changes no panel.
		if (GameManager.Scene == 0) {
			MainMenu ();
		}
		if (GameManager.Scene == 1) {
			goToLoading ();
		} else if (GameManager.Scene == 2) {
			goToLevelSelection ();
		}
		FirebaseAnalytics.LogEvent ("Game_Started", "Count", 1d);
	}
    public void MainMenu(){
		if (PlayerPrefs.GetInt ("adsFree") == 0) 
		{
			AdmobScript.Instance.showMainMenuAdd ();
		}
		StartMenuScene.SetActive (true);
		cashPanel.SetActive (false);
		ShopScene.SetActive (false);
		levelSelectionScene.SetActive (false);
		loadingScene.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void goToShop(){
		if (PlayerPrefs.GetInt ("adsFree") == 0) 
		{
			AdmobScript.Instance.showSelectionAdd ();
		}
		ShopScene.SetActive (true);
		cashPanel.SetActive (true);
		StartMenuScene.SetActive (false);
		levelSelectionScene.SetActive (false);
		loadingScene.SetActive (false);
	}
	public void goToLevelSelection(){
		levelSelectionScene.SetActive (true);
		cashPanel.SetActive (false);
		StartMenuScene.SetActive (false);
		ShopScene.SetActive (false);
		loadingScene.SetActive (false);
	}
	public void goToLoading(){
		cashPanel.SetActive (false);
		loadingScene.SetActive (true);
		StartMenuScene.SetActive (false);
		ShopScene.SetActive (false);
		levelSelectionScene.SetActive (false);
	}
	/// <summary>
	/// Shows the in-app panel over whatever is active without hiding the other panels;
	/// backFromInapp hides only this panel.
	/// </summary>
	public void goToInApp(){
		if (PlayerPrefs.GetInt ("adsFree") == 0) 
		{
			AdmobScript.Instance.showStoreSceneAdd ();
		}
		cashPanel.SetActive (true);
		INNAPPScene.SetActive (true);
	} 
	public void backFromInapp(){ 
		if (PlayerPrefs.GetInt ("adsFree") == 0) 
		{
			AdmobScript.Instance.showMainMenuAdd ();
		}
		INNAPPScene.SetActive (false);
	}

}
