using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// Starts the async load of LevelName and shows its progress on the slider, and plays ads after 4 s
/// unless ads are switched off.
/// </summary>
public class LoadingManager : MonoBehaviour {

    public Text loadingText;
    public string LevelName;
    public Slider loadingSlider;
    AsyncOperation asyncOper;
    public GameObject Music;
    

	// Use this for initialization
	void Awake () {
        // to delete the music when the game started
        Destroy(Music);
	}
    void Start()
    {
        // A missing "adsFree" key reads as 0, so ads are scheduled unless a nonzero value was
        // saved.
        if(PlayerPrefs.GetInt("adsFree") == 0)
        {
            Invoke("ShowAds", 4f);
        }

        startLoading();
    }
    void ShowAds()
    {
        AdmobScript.Instance.showMidScene1Add();
    }
    public void startLoading()
    {
        // The coroutine runs up to its first yield right away, so asyncOper is set before the
        // first Update reads it.
        StartCoroutine(load());
    }
    IEnumerator load()
    {
        // every time level load new level from LevelName variable.
        asyncOper = Application.LoadLevelAsync(LevelName);
        // While activation is held, Unity stops progress at 0.9 until allowSceneActivation becomes
        // true.
        asyncOper.allowSceneActivation = false;
        yield return asyncOper;

    }
    void AlmostReady()
    {
        // this method trigered when the level get 80% loaded to give chance for the other 20% to load secretly.
        loadingText.text = "Almost Ready";
    }
	public void ActivateScene()
    {
        // to activate the scene when it's done from loading
        asyncOper.allowSceneActivation = true;
    }
    
	// Update is called once per frame
	void Update () {
        // this is our slider because it's allways set to one.
        loadingSlider.value = asyncOper.progress;
        // this condition to say almost ready to the player
        if (asyncOper.progress > 0.8f)
        {
            AlmostReady();
        }    

        // Activation is released once loading holds at 0.9 and no ad is still waiting to show.
        if (asyncOper.progress >= 0.9f && !IsInvoking("ShowAds"))
        {
            ActivateScene();
        }

    }
}
