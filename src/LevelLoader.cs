/*
 * Starts loading the scene named in sceneName as soon as Start runs, updating a slider and a
 * percentage text each frame until the load is done. The Music object is destroyed in Awake,
 * before loading begins.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class LevelLoader : MonoBehaviour {
	public string sceneName;
	public GameObject loadingScreen;
	public Slider loadingSlider;
	public Text progressText;
	public GameObject Music;
	void Awake(){
		Destroy (Music.gameObject);
	}
	// Use this for initialization
	void Start () {
		LevelLoad (sceneName);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void LevelLoad(string sceneName)
	{
		StartCoroutine (LoadAsynchronously (sceneName));
	}

	IEnumerator LoadAsynchronously(string sceneName){
		
		AsyncOperation operation = SceneManager.LoadSceneAsync (sceneName);
		while (!operation.isDone) {
			// Progress is divided by 0.7 and clamped, so 0.35 shows 50% and anything from 0.7
			// upward shows 100%.
			float progress = Mathf.Clamp01 (operation.progress / .7f);
			loadingSlider.value = progress;
			progressText.text = progress * 100f + "%";
			yield return null;
		}
	}
}
