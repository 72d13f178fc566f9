/*
 * Counts down a level time limit taken from GlobalConstant and ends the game when it runs out.
 * Update ticks only while the game is started and not paused, over or won, and it publishes the
 * remaining time to timeleft. ShowTime and HideTime call each other every 0.5 s through Invoke, so
 * ShowlLabel blinks only in the last six seconds.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{

    public GUIStyle style;
    [HideInInspector]
    public float targetTime = 60f;
    bool ShowlLabel = true;
    Rect rectTime;

    // Use this for initialization
    void Start()
    {
        GlobalConstant.Global.useTimer = true;
        rectTime = new Rect(Screen.width / 2, 70, 150, 100);
        targetTime = GlobalConstant.Global.targetTime;
        Invoke("ShowTime", 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        if (!GlobalConstant.Global.useTimer)
            return;
        if (!GlobalConstant.Global.isPause && !GlobalConstant.Global.isGameOver && !GlobalConstant.Global.isSuccess && GlobalConstant.Global.isGameStart)
        {
            targetTime -= Time.deltaTime;
            GlobalConstant.Global.timeleft = targetTime;
        }


        // This check sits outside the pause test, so a targetTime of 0 or less from GlobalConstant
        // ends the game on the first frame.
        if (targetTime <= 0.0f)
        {
            targetTime = 0.0f;
            GlobalConstant.Global.isGameOver = true;
        }

        // Starting from 60, the style turns red after 54 s of play.
        if (targetTime <= 6f)
        {
            style.normal.textColor = Color.red;
        }
    }
    void ShowTime()
    {
        ShowlLabel = true;
        Invoke("HideTime", 0.5f);
    }

    void HideTime()
    {
        if (targetTime <= 6)
        {
            ShowlLabel = false;
        }
        Invoke("ShowTime", 0.5f);
    }
}
