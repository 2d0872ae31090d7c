/*
 * Prepares a level scene for the level number in the static currentLevel. It keeps that level's
 * items and destroys the rest, and shows only the action buttons the level allows. After a 0.2
 * second delay, it moves the player holder's first child to that level's spawn point. The blockOut
 * overlay stays on from Awake until the player has been placed.
 */
using UnityEngine;

public class PlayerPositionManager : MonoBehaviour {

    public GameManager mGameManager; 

    public GameObject[] playerPositions;

    public GameObject[] levelItems;

    public GameObject playerHolder;

    public GameObject blockOut;

    /// <summary>
    /// Static, so a value set before this scene loads is read in Start; it indexes both levelItems
    /// and playerPositions.
    /// </summary>
    public static int currentLevel;

    // UI Buttons varaibles to control them according with vehicles used
    public GameObject JumpBTN, ProneBTN, CrouchBTN;

	// Use this for initialization
	void Awake ()
    {
        blockOut.SetActive(true); 
	}
    // We control the level according to it's state .. open / block
    void LevelUpdated(int levelNum)
    {
        // Buttons unlock cumulatively: 0 shows none, 1 Jump, 2 Jump and Prone, 3 all three; other
        // numbers leave the buttons as they were.
        switch(levelNum)
        {
            case 0:
                JumpBTN.SetActive(false);
                ProneBTN.SetActive(false);
                CrouchBTN.SetActive(false);
                break;

            case 1:
                JumpBTN.SetActive(true);
                ProneBTN.SetActive(false);
                CrouchBTN.SetActive(false);
                break;

            case 2:
                JumpBTN.SetActive(true);
                ProneBTN.SetActive(true);
                CrouchBTN.SetActive(false);
                break;

            case 3:
                JumpBTN.SetActive(true);
                ProneBTN.SetActive(true);
                CrouchBTN.SetActive(true);
                break;
        }
    }

	void Start ()
    {
        showHideLevelItems(currentLevel);
        LevelUpdated(currentLevel);
        Invoke("playerPosition" , 0.2f);
	}
    void playerPosition()
    {
        setPlayerPosition(currentLevel);
        blockOut.SetActive(false);
    }
    void showHideLevelItems(int num)
    {
        for(int a = 0; a < levelItems.Length ; a++)
        {
            if(a==num)
            {
                levelItems[a].SetActive(true);
            }
            else
            {
                // Unselected items are destroyed, not hidden, so they cannot be shown again in
                // this scene.
                Destroy(levelItems[a]);
            }
        }
    }
    void setPlayerPosition(int num)
    {
        for(int a = 0;a<playerPositions.Length;a++)
        {
            if(a==num)
            {
                playerHolder.transform.GetChild(0).transform.position = playerPositions[a].transform.position;
                playerHolder.transform.GetChild(0).gameObject.transform.rotation = playerPositions[a].transform.rotation;
                
            }
            else
            {
                playerPositions[a].SetActive(false);
            }
        }
    }
}
