using UnityEngine;
using UnityEngine.UI;
using System;

public class TimeManager : MonoBehaviour {

    /// <summary>
    /// Starts paused; the countdown runs only after isTimerPaused is set to false. Being static,
    /// the value carries across scene loads.
    /// </summary>
    public static bool isTimerPaused = true;
    public ZenviNia mCymeVo;
    public GameManager mGameManager;

    // this what we need to show the time as a text in our level, we don't need to show hours because we know it's 0 .. if we make a level take more then an hour i will show it
    public Text timeText;
    bool timeStop;
    float levelTime;

    // this the max time that the game allow the player to finish the level during.
    public static float maxTime = 120f;

    void Awake ()
    {
        // this command to update and set the level time according to its number in our GameManager script
        // time is sec
        maxTime = mCymeVo.levelTimes[PlayerPositionManager.currentLevel];
        // levelTime keeps the full allowance so givingStars can compare the time left against it.
        levelTime = maxTime;
    }

    // Use this for initialization
    void Start()
    {
        timeStop = false;
    }

    public void updatePlayerCash(int cashEarnd)
    {
        // Adds the earned coins and saves the new total right away.
        GameManager.PLAYER_CASH += cashEarnd;
        PlayerPrefs.SetInt("playerCash", GameManager.PLAYER_CASH);
    }

    public void setPlayerCash()
    {
        PlayerPrefs.SetInt("playerCash", GameManager.PLAYER_CASH);
    }
    

	// Update is called once per frame
	void Update ()
    {
        if(!isTimerPaused && !timeStop)
        {
            // this code to cut the time 
            maxTime -= Time.deltaTime;
            // this code to format our timetxt in minutes seconds and hours
            timeText.text = timeFormater(maxTime);

            // so if the time is equal or les then 0 then we will stop the level for end game, time up..
            if (maxTime <= 0f && !timeStop)
            {
                // timeStop ends the countdown, so timesUpNow is called only once and "Time's UP"
                // stays on show.
                timeStop = true;
                // to call timesUpNow function in GameManager script 
                mGameManager.timesUpNow();
                timeText.text = "Time's UP";

            }
        }
    }
    public int givingStars()
    {
        int num = 0;

        // More than half the time left gives 3 stars, more than 20 s left gives 2, anything else
        // gives 1. For a 120 s level: 70 s left gives 3, 40 s gives 2, 15 s gives 1. For levels of
        // 40 s or less, 2 stars can never be reached.
        if(maxTime > levelTime/2)
        {
            num = 3;
        }
        else if(maxTime <= levelTime / 2 && maxTime > 20)
        {
            num = 2;
        }
        else
        {
            num = 1;
        }

        return num;
    }
    // this function to formate the time into hours min sec
    string timeFormater(float time)
    {
        // Seconds are cut, not rounded, so 125.7 s shows as "00:02:05".
        TimeSpan ts = TimeSpan.FromSeconds(time);
        string strFormat = "{0:D2}:{1:D2}:{2:D2}";
        return string.Format(strFormat, ts.Hours, ts.Minutes, ts.Seconds);
    }
}
