using UnityEngine;
using Firebase.Analytics;
using UnityEngine.UI;

/// <summary>
/// Shop for four robots. Each robot's bought state is an int in PlayerPrefs, 0 meaning locked and 1
/// or more meaning bought, copied into the static fields.
/// </summary>
public class ObjectLockManager : MonoBehaviour
{
    //UI Text to display Player's Cash
    public Text plyerCash;
    
    public GameObject outOfCash;
    public GameObject ObjectHolder;

    //Value if Object is locked
    public static int ObjectOneIsLocked;
    public static int ObjectTwoIsLocked;
    public static int ObjectThreeIsLocked;
    public static int ObjectFourIsLocked;

    //Values of Cars
    public int ObjectOnePrice;
    public int ObjectTwoPrice;
    public int ObjectThirdPrice;
    public int ObjectFourPrice;


    //Varibles can be replaced with Array
    //First GameObject
    public GameObject buyBTN1;
    public GameObject playBTN1;
    public GameObject priceBTN1;

    //Second GameObject
    public GameObject buyBTN2;
    public GameObject playBTN2;
    public GameObject priceBTN2;

    //Third GameObject
    public GameObject buyBTN3;
    public GameObject playBTN3;
    public GameObject priceBTN3;

    //Fouth GameObject
    public GameObject buyBTN4;
    public GameObject playBTN4;
    public GameObject priceBTN4;


    private void Awake()
    {
        //On awake save 0 for our players if they don't buy this gameObject and save the data into PlayerPrefs 
        //So they can't use this gameObject until they buy it
        ObjectOneIsLocked = PlayerPrefs.GetInt("firstLocked");
        ObjectTwoIsLocked = PlayerPrefs.GetInt("secondLocked");
        ObjectThreeIsLocked = PlayerPrefs.GetInt("thirdLocked");
        ObjectFourIsLocked = PlayerPrefs.GetInt("forthLocked");
    }

    void Start()
    {
        //Display UI Text With Coins
        plyerCash.text = string.Empty + GameManager.PLAYER_CASH;
        

        //Hide or Display Buy button according with Player's Data

        unlockFirstObject();
       
        // Each call only reads its static flag, so the order of the four calls doesn't matter.
        unlockSecondObject();
       
        unlockThirdObject();
       
        unlockFourthObject();

        Debug.Log("1: " + ObjectOneIsLocked + " 2:" + ObjectTwoIsLocked + " 3: "
                         + ObjectThreeIsLocked + " 4: " + ObjectFourIsLocked);
       
    }

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Hides the robot list behind the out-of-cash panel; backToSelection undoes this.
    /// </summary>
    void ShowOutOfCash()
    {
        ObjectHolder.SetActive(false);
        outOfCash.SetActive(true);
    }
    public void backToSelection()
    {
        ObjectHolder.SetActive(true);
        outOfCash.SetActive(false);
    }

    //These methods are to unlock our gameObject according the player's Data
    public void unlockFirstObject()
    {
        // Only 0 shows Buy and only a positive value shows Play; a negative value matches neither,
        // so the buttons stay as they were. The locked branch doesn't touch the price object.
        if (ObjectOneIsLocked == 0)
        {
            buyBTN1.SetActive(true);
            playBTN1.SetActive(false);

        }
        else if (ObjectOneIsLocked >= 1)
        {
            buyBTN1.SetActive(false);
            priceBTN1.SetActive(false);
            playBTN1.SetActive(true);
        }
    }
    public void unlockSecondObject()
    {
        if (ObjectTwoIsLocked == 0)
        {
            buyBTN2.SetActive(true);
            playBTN2.SetActive(false);

        }
        else if (ObjectTwoIsLocked >= 1)
        {
            buyBTN2.SetActive(false);
            priceBTN2.SetActive(false);
            playBTN2.SetActive(true);
        }
    }
    public void unlockThirdObject()
    {
        if (ObjectThreeIsLocked == 0)
        {
            buyBTN3.SetActive(true);
            playBTN3.SetActive(false);

        }
        else if (ObjectThreeIsLocked >= 1)
        {
            buyBTN3.SetActive(false);
            priceBTN3.SetActive(false);
            playBTN3.SetActive(true);
        }
    }
    public void unlockFourthObject()
    {
        if (ObjectFourIsLocked == 0)
        {
            buyBTN4.SetActive(true);
            playBTN4.SetActive(false);

        }
        else if (ObjectFourIsLocked >= 1)
        {
            buyBTN4.SetActive(false);
            priceBTN4.SetActive(false);
            playBTN4.SetActive(true);
        }
    }
    //Method is triggred by pressing (Buy) button in UI
    public void BuyObjectOne()
    {
        // Equal cash counts as enough, so 500 coins buys a 500 coin robot and leaves 0.
        if (GameManager.PLAYER_CASH < ObjectOnePrice)
        {
            ShowOutOfCash();
        }
        else if (GameManager.PLAYER_CASH >= ObjectOnePrice)
        {
            // Unlike SelectionManager, the Count parameter here carries the robot number, 1 for
            // this one.
            FirebaseAnalytics.LogEvent("Robo1_Baught", "Count", 1);

            // Cash is taken off and saved before the unlock flag, so both the payment and the
            // unlock are kept across sessions.
            GameManager.PLAYER_CASH -= ObjectOnePrice;
            PlayerPrefs.SetInt("playerCash", GameManager.PLAYER_CASH);
            // The static flag must be set before Start() runs again, because Start redraws the
            // cash text and picks Buy or Play from these flags.
            ObjectOneIsLocked = 1;
            PlayerPrefs.SetInt("firstLocked", ObjectOneIsLocked);
            //call start() Method where our Buttons State are checked
            //it reachs condition to know player's data
            Start();
        }
    }
    public void BuyObjectTwo()
    {
        // Same steps as BuyObjectOne, with Count 2 and the "secondLocked" key.
        if (GameManager.PLAYER_CASH < ObjectTwoPrice)
        {
            ShowOutOfCash();
        }
        else if (GameManager.PLAYER_CASH >= ObjectTwoPrice)
        {
            FirebaseAnalytics.LogEvent("Robo2_Baught", "Count", 2);

            GameManager.PLAYER_CASH -= ObjectTwoPrice;
            PlayerPrefs.SetInt("playerCash", GameManager.PLAYER_CASH);
            ObjectTwoIsLocked = 1;
            PlayerPrefs.SetInt("secondLocked", ObjectTwoIsLocked);
            //call start() Method where our Buttons State are checked
            //it reachs condition to know player's data
            Start();
        }
    }
    public void BuyObjectThree()
    {
        // Same steps as BuyObjectOne, with Count 3 and the "thirdLocked" key.
        if (GameManager.PLAYER_CASH < ObjectThirdPrice)
        {
            ShowOutOfCash();
        }
        else if (GameManager.PLAYER_CASH >= ObjectThirdPrice)
        {
            FirebaseAnalytics.LogEvent("Robo3_Baught", "Count", 3);

            GameManager.PLAYER_CASH -= ObjectThirdPrice;
            PlayerPrefs.SetInt("playerCash", GameManager.PLAYER_CASH);
            ObjectThreeIsLocked = 1;
            PlayerPrefs.SetInt("thirdLocked", ObjectThreeIsLocked);
            //call start() Method where our Buttons State are checked
            //it reachs condition to know player's data
            Start();
        }
    }
    public void BuyObjectFour()
    {
        // Same steps as BuyObjectOne, with Count 4 and the "forthLocked" key.
        if (GameManager.PLAYER_CASH < ObjectFourPrice)
        {
            ShowOutOfCash();
        }
        else if (GameManager.PLAYER_CASH >= ObjectFourPrice)
        {
            FirebaseAnalytics.LogEvent("Robo4_Baught", "Count", 4);

            GameManager.PLAYER_CASH -= ObjectFourPrice;
            PlayerPrefs.SetInt("playerCash", GameManager.PLAYER_CASH);
            ObjectFourIsLocked = 1;
            PlayerPrefs.SetInt("forthLocked", ObjectFourIsLocked);
            //call start() Method where our Buttons State are checked
            //it reachs condition to know player's data
            Start();
        }
    }
}
