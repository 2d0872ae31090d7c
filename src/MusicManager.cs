using UnityEngine;

public class MusicManager : MonoBehaviour  {

    // Singelton Pattren
   public static MusicManager instance;

	// Use this for initialization
	void Start () {
        // The first instance to start keeps the slot, and any later copy, such as one from going
        // back to the menu, destroys itself.
        if(!instance)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
	}
	
	// Update is called once per frame
	void Update ()
    {

        // It stays alive across loads only while the build index is below 4; any later scene
        // destroys it.
        if (Application.loadedLevel < 4)
        {
            // this condition to not destroy our music gameObject when the game play won't in the main menu scene
            DontDestroyOnLoad(transform.gameObject);
        }
        else
        {
            Destroy(transform.gameObject);
        }
	}
}
