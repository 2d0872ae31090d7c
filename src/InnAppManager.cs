/*
 * Grants in-app purchase rewards by changing shared static game state and PlayerPrefs, then
 * logging one Firebase Analytics event per grant. Coin rewards add to GameManager.PLAYER_CASH,
 * save it under "playerCash" and refresh the CashEarn label, while unlock rewards set PlayerPrefs
 * keys to 1. PurchasedEverything chains the ads, robots and levels grants.
 */
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Purchasing.Extension;
using Firebase.Analytics;

public class InnAppManager : MonoBehaviour
{
    /// <summary>
    /// Label for the cash total; each coin method writes to it, so it must be assigned in the
    /// Inspector or those methods throw after the cash is already saved.
    /// </summary>
    public Text CashEarn; 
    // Start is called before the first frame update
    void Start()
    {
            
    }

    // Update is called once per frame
    void Update()
    {
      
    }

    /// <summary>
    /// Adds 1500 to the static total and saves it, e.g. 200 cash becomes 1700, stored under
    /// "playerCash" and shown as " 1700". The other coin methods follow the same steps with their
    /// own amounts.
    /// </summary>
    public void Purchased1500Coins()
    {
        GameManager.PLAYER_CASH += 1500;
        PlayerPrefs.SetInt("playerCash", GameManager.PLAYER_CASH);
        CashEarn.text = " " + GameManager.PLAYER_CASH;
        Debug.Log("Cash Earm: " + GameManager.PLAYER_CASH);
        FirebaseAnalytics.LogEvent("Purchased_Coin_1500", "Count", 1);
    }

    public void Purchased2500Coins()
    {
        GameManager.PLAYER_CASH += 2500;
        PlayerPrefs.SetInt("playerCash", GameManager.PLAYER_CASH);
        CashEarn.text = " " + GameManager.PLAYER_CASH;
        Debug.Log("Cash Earm: " + GameManager.PLAYER_CASH);
        FirebaseAnalytics.LogEvent("Purchased_Coin_2500", "Count", 1);
    }

    public void Purchased5000Coins()
    {
        GameManager.PLAYER_CASH += 5000;
        PlayerPrefs.SetInt("playerCash", GameManager.PLAYER_CASH);
        CashEarn.text = " " + GameManager.PLAYER_CASH;
        Debug.Log("Cash Earm: " + GameManager.PLAYER_CASH);
        FirebaseAnalytics.LogEvent("Purchased_Coin_5000", "Count", 1);
    }

    public void Purchased10000Coins()
    {
        GameManager.PLAYER_CASH += 10000;
        PlayerPrefs.SetInt("playerCash", GameManager.PLAYER_CASH);
        CashEarn.text = " " + GameManager.PLAYER_CASH;
        Debug.Log("Cash Earm: " + GameManager.PLAYER_CASH);
        FirebaseAnalytics.LogEvent("Purchased_Coin_10000", "Count", 1);
    }

    /// <summary>
    /// Sets each key from levelTwo through levelTen to 1; no level-one key is written here and cash
    /// is left unchanged.
    /// </summary>
    public void PurchasedAllLevels()
    {
        PlayerPrefs.SetInt("levelTwo", 1);
        PlayerPrefs.SetInt("levelThere", 1);
        PlayerPrefs.SetInt("levelFour", 1);
        PlayerPrefs.SetInt("levelFive", 1);
        PlayerPrefs.SetInt("levelSix", 1);
        PlayerPrefs.SetInt("levelSeven", 1);
        PlayerPrefs.SetInt("levelEight", 1);
        PlayerPrefs.SetInt("levelNine", 1);
        PlayerPrefs.SetInt("levelTen", 1);

        FirebaseAnalytics.LogEvent("Purchased_AllLevel", "Count", 1);
    }

    public void PurchasedRemoveAds()
    {
        // The static field is set first so the running session and the saved "adsFree" value
        // agree.
        GameSceneManager.removeAds = 1;
        PlayerPrefs.SetInt("adsFree", GameSceneManager.removeAds);
        FirebaseAnalytics.LogEvent("Purchased_RemoveAds", "Count", 1);
    }


    /// <summary>
    /// Writes 1 to each of the four robot keys.
    /// </summary>
    public void PurchasedRobots()
    {
        PlayerPrefs.SetInt("firstLocked", 1);
        PlayerPrefs.SetInt("secondLocked", 1);
        PlayerPrefs.SetInt("thirdLocked", 1);
        PlayerPrefs.SetInt("forthLocked", 1);
        FirebaseAnalytics.LogEvent("Purchased_Robots", "Count", 1);
    }


    /// <summary>
    /// Each chained grant logs its own event, so this call records four events in all.
    /// </summary>
    public void PurchasedEverything()
    {
        PurchasedRemoveAds();
        PurchasedRobots();
        PurchasedAllLevels();
        FirebaseAnalytics.LogEvent("Purchased_Everything", "Count", 1);
    }
}
