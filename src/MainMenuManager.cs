using UnityEngine;

public class MainMenuManager : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        // Time.timeScale carries over between scenes, so this restores normal speed on entering
        // the menu.
        Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    // this method fo linking your game with the social accounts buttons on facebook and twitter etc.. and opening them in the internet
    public void openThisLink(string link)
    {
        // Opens the given link outside the game, for example a social page.
        Application.OpenURL(link);
    }
    public void gotoLevel(string levelName)
    {
        Application.LoadLevel(levelName);
    }
    public void getUserName()
    {
        string _userName = string.Empty;

        PlayerPrefs.SetString("playerName", _userName);
    }
    public void quitGame()
    {
        Application.Quit();
    }
}
