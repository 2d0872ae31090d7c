using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashManager : MonoBehaviour {
    
	// Use this for initialization
	void Start ()
    {
        // call the method after 4 secends
        Invoke("startGame" , 4f);

	}
    // this method allow us to edit the number of scane 
    // start the game and logo apper until go away automatically
    void startGame()
    {
        // Loads "startMenu" 4 s after Start; this name must match a scene in the build.
        SceneManager.LoadScene("startMenu");
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
