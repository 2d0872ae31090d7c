/*
 * Drives a vehicle picker. moveLeft and moveRight step a shared index through five slots with
 * wraparound, showing only the matching vehicle and description. vehiclesSelection stores the
 * pick, swaps the shop panel for level selection and logs the choice to Firebase Analytics. Unless
 * ads were bought off, it also shows an ad.
 */
using UnityEngine;

using Firebase.Analytics;

public class SelectionManager : MonoBehaviour  {

    public GameObject[] vehicles, descriptions;
    public GameObject ShopScene, levelSelectionScene;
    /// <summary>
    /// Current slot in the picker, kept within 0 to 4 by moveLeft and moveRight; it starts on the
    /// first vehicle.
    /// </summary>
    int index = 0;

	// Use this for initialization
	void Awake ()
    {
        Time.timeScale = 1;
	}
	

    public void backToMain()
    {
        Application.LoadLevel("StartMenu");
    }
    public void vehiclesSelection(int num)
    {
        if(PlayerPrefs.GetInt("adsFree") == 0)
        {
            AdmobScript.Instance.showSelectionAdd();
        }

        // Read by TruckSwitchManager in its Start to decide which model to enable.
        TruckSwitchManager.SELECTED_TRUCK = num;

        levelSelectionScene.SetActive(true);
        ShopScene.SetActive(false);

        //Log Data to firebase So we can know what Robots are the most used ones
        if (num == 0)
        {
            FirebaseAnalytics.LogEvent("Robot0", "Count", 1);
        }

        if (num == 1)
        {
            FirebaseAnalytics.LogEvent("Robot1", "Count", 1);
        }

        if (num == 2)
        {
            FirebaseAnalytics.LogEvent("Robot2", "Count", 1);
        }

        if (num == 3)
        {
            FirebaseAnalytics.LogEvent("Robot3", "Count", 1);
        }

        if (num == 4)
        {
            FirebaseAnalytics.LogEvent("Robot4", "Count", 1);
        }
    }
    public void changeDiscription(int number)
    {
        for(int a = 0 ; a< descriptions.Length; a++)
        {
            if(number == a)
            {
                descriptions[a].SetActive(true);

            }
            else
            {
                descriptions[a].SetActive(false);
            }
        }
    }

    void showAndHide(int number)
    {
        for (int a = 0; a < vehicles.Length ; a ++)
        {
            if(number == a)
            {
                vehicles[a].SetActive(true);
            }
            else
            {
                vehicles[a].SetActive(false);
            }
        }
    }

    public void moveLeft()
    {
        if(index<=0)
        {
            // Wraps from the first slot to the last, e.g. index 0 becomes 4.
            index = 4;
        }
        else
        {
            index--;
        }

        showAndHide(index);
        changeDiscription(index);
    }

    public void moveRight()
    {
        

        if (index >= 4 )
        {
            // Setting -1 then incrementing lands on 0, so moving right from 4 wraps to the first
            // slot.
            index = -1;
            index++;
        }
        else
        {
            index++;
        }

        showAndHide(index);
        changeDiscription(index);
    }
}
