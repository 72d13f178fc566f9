/*
 * Plays a short timed caller dialogue on a UI text panel once the current level is known. Start
 * hides the panel and text. Then Update waits for the first frame where
 * GlobalConstant.Global.currentLevel is 1 to 15, schedules three delayed calls by name, and sets
 * JustIstTime so they are scheduled only once. The first call shows the panel with a shared
 * opening line, the second swaps in a level-specific line, and the third shows a closing line and
 * hides everything half a second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class CallHelpLine : MonoBehaviour
{
    public Text CallerText;
    public GameObject TxtPanel;
    /// <summary>
    /// Starts false by default and becomes true right after a level block schedules its calls.
    /// Every block tests it first, so the dialogue is scheduled at most once per component
    /// lifetime, even if currentLevel changes afterwards.
    /// </summary>
    bool JustIstTime;
    // Use this for initialization
    void Start()
    {
        // Hidden at start so nothing is visible before FirstTimeCallerText turns both on three
        // seconds after scheduling.
        TxtPanel.SetActive(false);
        CallerText.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Any currentLevel outside 1 to 15 matches no block and leaves JustIstTime false, so the
        // check repeats every frame until a matching level appears.
        if (GlobalConstant.Global.currentLevel == 1)
        {
            if (JustIstTime == false)
            {
                Invoke("FirstTimeCallerText", 3f);
                Invoke("SecondTimeCallerText1", 6f);
                Invoke("ThirdTimeCallerText", 8f);
            }
            JustIstTime = true;
        }
        if (GlobalConstant.Global.currentLevel == 2)
        {
            if (JustIstTime == false)
            {
                Invoke("FirstTimeCallerText", 3f);
                Invoke("SecondTimeCallerText2", 6f);
                // From level 2 on, the closing line comes at 9 seconds, so the level line stays 3
                // seconds and the panel hides at 9.5 seconds.
                Invoke("ThirdTimeCallerText", 9f);
            }
            JustIstTime = true;
        }
        if (GlobalConstant.Global.currentLevel == 3)
        {
            if (JustIstTime == false)
            {
                Invoke("FirstTimeCallerText", 3f);
                Invoke("SecondTimeCallerText3", 6f);
                Invoke("ThirdTimeCallerText", 9f);
            }
            JustIstTime = true;
        }
        if (GlobalConstant.Global.currentLevel == 4)
        {
            if (JustIstTime == false)
            {
                Invoke("FirstTimeCallerText", 3f);
                Invoke("SecondTimeCallerText4", 6f);
                Invoke("ThirdTimeCallerText", 9f);
            }
            JustIstTime = true;
        }
        if (GlobalConstant.Global.currentLevel == 5)
        {
            if (JustIstTime == false)
            {
                Invoke("FirstTimeCallerText", 3f);
                Invoke("SecondTimeCallerText5", 6f);
                Invoke("ThirdTimeCallerText", 9f);
            }
            JustIstTime = true;
        }
        if (GlobalConstant.Global.currentLevel == 6)
        {
            if (JustIstTime == false)
            {
                Invoke("FirstTimeCallerText", 3f);
                Invoke("SecondTimeCallerText6", 6f);
                Invoke("ThirdTimeCallerText", 9f);
            }
            JustIstTime = true;
        }
        if (GlobalConstant.Global.currentLevel == 7)
        {
            if (JustIstTime == false)
            {
                Invoke("FirstTimeCallerText", 3f);
                Invoke("SecondTimeCallerText7", 6f);
                Invoke("ThirdTimeCallerText", 9f);
            }
            JustIstTime = true;
        }
        if (GlobalConstant.Global.currentLevel == 8)
        {
            if (JustIstTime == false)
            {
                Invoke("FirstTimeCallerText", 3f);
                Invoke("SecondTimeCallerText8", 6f);
                Invoke("ThirdTimeCallerText", 9f);
            }
            JustIstTime = true;
        }
        if (GlobalConstant.Global.currentLevel == 9)
        {
            if (JustIstTime == false)
            {
                Invoke("FirstTimeCallerText", 3f);
                Invoke("SecondTimeCallerText9", 6f);
                Invoke("ThirdTimeCallerText", 9f);
            }
            JustIstTime = true;
        }
        if (GlobalConstant.Global.currentLevel == 10)
        {
            if (JustIstTime == false)
            {
                Invoke("FirstTimeCallerText", 3f);
                Invoke("SecondTimeCallerText10", 6f);
                Invoke("ThirdTimeCallerText", 9f);
            }
            JustIstTime = true;
        }
        if (GlobalConstant.Global.currentLevel == 11)
        {
            if (JustIstTime == false)
            {
                Invoke("FirstTimeCallerText", 3f);
                Invoke("SecondTimeCallerText11", 6f);
                Invoke("ThirdTimeCallerText", 9f);
            }
            JustIstTime = true;
        }
        if (GlobalConstant.Global.currentLevel == 12)
        {
            if (JustIstTime == false)
            {
                Invoke("FirstTimeCallerText", 3f);
                Invoke("SecondTimeCallerText12", 6f);
                Invoke("ThirdTimeCallerText", 9f);
            }
            JustIstTime = true;
        }
        if (GlobalConstant.Global.currentLevel == 13)
        {
            if (JustIstTime == false)
            {
                Invoke("FirstTimeCallerText", 3f);
                Invoke("SecondTimeCallerText13", 6f);
                Invoke("ThirdTimeCallerText", 9f);
            }
            JustIstTime = true;
        }
        if (GlobalConstant.Global.currentLevel == 14)
        {
            if (JustIstTime == false)
            {
                Invoke("FirstTimeCallerText", 3f);
                Invoke("SecondTimeCallerText14", 6f);
                Invoke("ThirdTimeCallerText", 9f);
            }
            JustIstTime = true;
        }
        if (GlobalConstant.Global.currentLevel == 15)
        {
            if (JustIstTime == false)
            {
                Invoke("FirstTimeCallerText", 3f);
                Invoke("SecondTimeCallerText15", 6f);
                Invoke("ThirdTimeCallerText", 9f);
            }
            JustIstTime = true;
        }
     
    }
    /// <summary>
    /// Shared opening for every level. It is the only step that turns the panel and text on, so
    /// later steps only change what the text shows.
    /// </summary>
    void FirstTimeCallerText()
    {
        CallerText.text = "Is this Fire Bridge Office?";
        TxtPanel.SetActive(true);
        CallerText.gameObject.SetActive(true);
    }
    /// <summary>
    /// Each SecondTimeCallerText method only replaces the text; the number in its name matches the
    /// level whose block schedules it.
    /// </summary>
    void SecondTimeCallerText1()
    {
        CallerText.text = "There is a fire on Tree.";
    }
    void SecondTimeCallerText2()
    {
        CallerText.text = "There is fire in UPAC Box Office.";
    }
    void SecondTimeCallerText3()
    {
        CallerText.text = "There is fire in a car.";
    }
    void SecondTimeCallerText4()
    {
        CallerText.text = "There is fire in Factory.";
    }
    void SecondTimeCallerText5()
    {
        CallerText.text = "There is fire in ML Insurence.";
    }
    void SecondTimeCallerText6()
    {
        CallerText.text = "There is fire in shop.";
    }
    void SecondTimeCallerText7()
    {
        CallerText.text = "There is a accident and both are Veichels in fire.";
    }
    void SecondTimeCallerText8()
    {
        CallerText.text = "There is a fire in truck.";
    }
    void SecondTimeCallerText9()
    {
        CallerText.text = "There is fire in a house.";
    }
    void SecondTimeCallerText10()
    {
        CallerText.text = "There is fire in Aircraft.";
    }
    void SecondTimeCallerText11()
    {
        CallerText.text = "There is a accident and both Veichels are in fire.";
    }
    void SecondTimeCallerText12()
    {
        CallerText.text = "There is fire in a hotel.";
    }
    void SecondTimeCallerText13()
    {
        CallerText.text = "This is a fire in Cafe.";
    }
    void SecondTimeCallerText14()
    {
        CallerText.text = "This is a fire in a Mall.";
    }
    void SecondTimeCallerText15()
    {
        CallerText.text = "This is a fire in a factory.";
    }
    /// <summary>
    /// Sets the closing line and schedules FalsePanel, so the text stays readable for half a second
    /// before the panel is hidden.
    /// </summary>
    void ThirdTimeCallerText()
    {
        CallerText.text = "Please Come Fast.";
        Invoke("FalsePanel", .5f);
    }
    /// <summary>
    /// Undoes what FirstTimeCallerText turned on, returning the panel and text to the hidden state
    /// set in Start.
    /// </summary>
    void FalsePanel()
    {
        TxtPanel.SetActive(false);
        CallerText.gameObject.SetActive(false);
    }
}
