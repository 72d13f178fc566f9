using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen controller for the menu scene. Buttons call ButtonClicked and animation events call
/// AnimEvent, each with a string that picks the case. Screens are swapped by activating one panel
/// GameObject and deactivating the others.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public GameObject firstMenu;
    public GameObject WeponMenu;
    public GameObject settingsMenu;
    public Animator settingsAnim;
    public Animator weaponDetailAnim;
    public Animator weaponPriceAnim;
    public Animator SettingAnim;
    public Animator PricePanel;
    public Animator gunPurchasePanel;
    public Animator GunSelection;
    private levelHandler gameplaymanger;
    public AudioClip[] btnClickSound;
    private AudioSource source;
    public GameObject cridetMenu;
    private bool isSettingMenu;
    private bool isGunMenu;
    private bool isHelpMenu;
    public GameObject helpPanel;
    public Text leaderboard;
    public Text Coins;
    public Text erroPanelText;
    public GameObject getBonusBtn;
    public GameObject bonusPanel;
    public GameObject errorPanel;
    public GameObject errorPanelOkBtn;
    public GameObject missionRewardPannel;
    public GameObject levelSelection;
    private int selectedLevel;
    private GameObject mainMenu;
    public Animator upgradePannel;
    public Animator bottompannel;
    public GameObject pricePannel;
    public GameObject upGradeBackBtn;
    public GameObject backbtn;
    public GameObject exitDailog;
    private bool isExit;
    // Use this for initialization
    void Awake()
    {
        // Only the exact string "False" mutes. A missing key falls back to "True", so a first run
        // starts with sound on. The values must match what btnSoundOn and btnSoundOf write.
        if (PlayerPrefs.GetString("MusicOn", "True") == "False")
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 1;
        }
        source = gameObject.GetComponent<AudioSource>();
        GlobalConstant.Global.ismainMenu = true;
    }
    void Start()
    {
        // When moveToNextMission is set, the first menu is skipped and the weapon menu opens
        // directly.
        if (GlobalConstant.Global.moveToNextMission)
        {
            firstMenu.SetActive(false);
            WeponMenu.SetActive(true);
            isGunMenu = true;
        }

        // Level 1 is the default. Only a stored level above 1 is replaced by GlobalConstant's
        // currentLevel, so a stored 1 keeps 1 whatever currentLevel holds.
        selectedLevel = PlayerPrefs.GetInt("selectedLevel", 1);
        if (selectedLevel > 1)
        {
            selectedLevel = GlobalConstant.Global.currentLevel;
        }
    }

    /// <summary>
    /// btnName must match a case label exactly, including spellings such as "Cridet", "btnSoundOf"
    /// and "btnQuite". An unmatched name does nothing. Most cases play btnClickSound[0], so the
    /// array needs at least one clip.
    /// </summary>
    public void ButtonClicked(string btnName)
    {
        switch (btnName)
        {
            case "btnPlay":
                WeponMenu.SetActive(true);
                isGunMenu = true;
                settingsMenu.SetActive(false);
                firstMenu.SetActive(false);
                source.PlayOneShot(btnClickSound[0]);
                break;
            case "btnbackMenu":
                print("Click");
                missionRewardPannel.SetActive(false);
                source.PlayOneShot(btnClickSound[0]);
                settingsMenu.SetActive(false);
                firstMenu.SetActive(true);
                break;
            case "btnbackTolevelSelection":
                print("Click");
                missionRewardPannel.SetActive(false);
                source.PlayOneShot(btnClickSound[0]);
                settingsMenu.SetActive(false);
                firstMenu.SetActive(false);
                levelSelection.SetActive(false);
                WeponMenu.SetActive(true);
                isGunMenu = true;
                break;
             
            case "btnUpgrade":
                print("Click");
                // The "isOpen" and "upgradeOn" animator flags move as a pair; btnUpgradetoBack
                // clears both.
                upgradePannel.SetBool("isOpen", true);
                bottompannel.SetBool("upgradeOn", true);
                backbtn.SetActive(false);
                upGradeBackBtn.SetActive(false);
                break;
            case "btnUpgradetoBack":
                print("Click");
                backbtn.SetActive(false);
                upGradeBackBtn.SetActive(false);
                pricePannel.SetActive(false);
                upgradePannel.SetBool("isOpen", false);
                bottompannel.SetBool("upgradeOn", false);
                break;

            case "btnSettings":
                isSettingMenu = true;
                source.PlayOneShot(btnClickSound[0]);
                settingsMenu.SetActive(true);
                WeponMenu.SetActive(false);
                firstMenu.SetActive(false);
                break;
            case "btnGoToMainMenu":
                isGunMenu = false;
                source.PlayOneShot(btnClickSound[0]);
                settingsMenu.SetActive(false);
                firstMenu.SetActive(true);
                WeponMenu.SetActive(false);
                break;
            case "btnCloseSetting":
                isGunMenu = false;
                source.PlayOneShot(btnClickSound[0]);
                settingsMenu.SetActive(false);
                WeponMenu.SetActive(false);
                firstMenu.SetActive(true);
                break;
            case "Cridet":
                source.PlayOneShot(btnClickSound[0]);
                settingsMenu.SetActive(false);
                cridetMenu.SetActive(true);
                break;
            case "BackSetting":
                source.PlayOneShot(btnClickSound[0]);
                settingsMenu.SetActive(true);
                settingsMenu.SetActive(true);
                cridetMenu.SetActive(false);
                break;
            case "btnleaderBoard":
                source.PlayOneShot(btnClickSound[0]);
                Application.OpenURL(GlobalConstant.Global.MarkeetLink);
                break;
            // StartCoroutine runs Load up to its first yield at once, so the activity indicator is
            // already spinning when LoadLevel starts replacing the scene.
            case "btnBackToMenu":
                source.PlayOneShot(btnClickSound[0]);
                StartCoroutine(Load());
                Application.LoadLevel("Menu");
                break;
            case "btnSoundOn":
                // These write the key Awake reads. Save flushes it right away, so the choice
                // outlives a quit from the exit dialog.
                PlayerPrefs.SetString("MusicOn", "True");
                PlayerPrefs.Save();
                AudioListener.volume = 1;
                break;
            case "btnSoundOf":
                PlayerPrefs.SetString("MusicOn", "False");
                PlayerPrefs.Save();
                AudioListener.volume = 0;
                break;

            case "BtnHelp":
                source.PlayOneShot(btnClickSound[0]);
                firstMenu.SetActive(false);
                helpPanel.SetActive(true);
                isHelpMenu = true;
                break;
            case "BtnHelpBack":
                source.PlayOneShot(btnClickSound[0]);
                firstMenu.SetActive(true);
                helpPanel.SetActive(false);
                isHelpMenu = false;
                break;
            case "deer_link":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.otherapp");
                break;
            case "btnNo":
                source.PlayOneShot(btnClickSound[0]);
                // Clearing isExit makes the next Escape press flip it back to true and reopen the
                // exit dialog.
                isExit = false;
                if (isGunMenu)
                {
                    firstMenu.SetActive(false);
                    WeponMenu.SetActive(true);
                    exitDailog.SetActive(false);
                }
                else
                {
                    firstMenu.SetActive(true);
                    exitDailog.SetActive(false);
                }
                
                break;
            case "btnYes":
                source.PlayOneShot(btnClickSound[0]);
                Application.Quit();
                break;
            case "btnMoreGame":
                source.PlayOneShot(btnClickSound[0]);
                Application.OpenURL(GlobalConstant.Global.MoreappsLink);
                break;
            case "btnQuite":
                source.PlayOneShot(btnClickSound[0]);
                ShowIntertitialOnEnd();
                
                // With isExit true, the next Escape flips it to false and takes the else branch in
                // Update, which closes the dialog and shows the first menu.
                isExit = true;
                exitDailog.SetActive(true);
                firstMenu.SetActive(false);
                break;

            case "getBonusClicked":
                bonusPanel.SetActive(true);
                break;
            case "rate5StarsClicked":
                bonusPanel.SetActive(false);
                StartCoroutine(setBonus());
                break;
            case "rate5StarsNotNowClicked":
                bonusPanel.SetActive(false);
                break;
            case "errorPanelOkBtn":
                errorPanel.SetActive(false);
                break;
            case "btnRateUs":
                Application.OpenURL(GlobalConstant.Global.MarkeetLink);
                break;
          
        }
    }
    /// <summary>
    /// Any successful request counts as being online. The error panel doubles as a status box, with
    /// its OK button hidden until a result arrives. On failure nothing is granted and the bonus
    /// button stays, so the player can retry. On success 2000 coins are added, e.g. 500 becomes
    /// 2500. showBonus is stored as "false" and the button is hidden.
    /// </summary>
    IEnumerator setBonus()
    {
        erroPanelText.text = "Processing...";
        errorPanelOkBtn.SetActive(false);
        errorPanel.SetActive(true);

        WWW www = new WWW("http://google.com");
        yield return www;
        if (www.error != null)
        {
            erroPanelText.text = "No Internet available.\nPlease! check your network.";
            errorPanelOkBtn.SetActive(true);
        }

        else
        {
            errorPanel.SetActive(false);
            getBonusBtn.SetActive(false);
            int cnt = PlayerPrefs.GetInt("totalCoins", 0) + 2000;
            PlayerPrefs.SetInt("totalCoins", cnt);
            PlayerPrefs.SetString("showBonus", "false");
            PlayerPrefs.Save();
            // The coin label refreshes 5 seconds later. Invoke looks the method up by name, so
            // renaming SetCoins would silently stop the refresh.
            Invoke("SetCoins", 5);
        }
    }
    void SetCoins() 
    {
        Coins.text = PlayerPrefs.GetInt("totalCoins",0) + "";
    }

    /// <summary>
    /// Called from animation events. Clicks here use btnClickSound[1], so the array needs at least
    /// two clips.
    /// </summary>
    public void AnimEvent(string eventName)
    {
        switch (eventName)
        {
            case "animStopGunDetail":
                source.PlayOneShot(btnClickSound[1]);
                break;
            
            // While the price panel is shown, only the upgrade back button is active; hiding it
            // swaps the two back.
            case "animGunpricePannel":
                source.PlayOneShot(btnClickSound[1]);
                backbtn.SetActive(false);
                upGradeBackBtn.SetActive(true);
                      
                break;
            case "animGunpricePannelhide":
                source.PlayOneShot(btnClickSound[1]);
                backbtn.SetActive(true);
                upGradeBackBtn.SetActive(false);
                
                break;
           
            case "animCloseSetting":
                source.PlayOneShot(btnClickSound[1]);
                SettingAnim.SetBool("Setting", false);
                break;
            case "animDeactivSettingMenu":
                firstMenu.SetActive(true);
                settingsMenu.SetActive(false);
                break;
            case "Pricepannel":
               
                PricePanel.SetBool("Return", false);
                gunPurchasePanel.SetBool("Return", false);
                break;
            case "StopSelectedGunAnim":
                GunSelection.SetBool("SlectedGun", false);
                break;
            case "StopUpgardeanim":
                GunSelection.SetBool("upgarde", false);
                break;
            case "Upgardebtn":
                GunSelection.SetBool("upgarde", true);
                break;
        }
    }
	// Update is called once per frame
	void Update ()
    {
#if UNITY_EDITOR
        if (Input.GetKeyDown(KeyCode.D))
        {
            PlayerPrefs.DeleteAll();
        }
#endif
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Each Escape press flips isExit. On the main screen the first press opens the exit
            // dialog and hides every other panel, and the second press closes it. The interstitial
            // is called 0.4 s after the dialog opens. The weapon menu stays open and clears isExit.
            isExit = !isExit;
            if (isExit&&!isGunMenu&&(!isHelpMenu))
            {
                Invoke("ShowIntertitialOnEnd", 0.4f);
                firstMenu.SetActive(false);
                exitDailog.SetActive(true);
                WeponMenu.SetActive(false);
                settingsMenu.SetActive(false);
                missionRewardPannel.SetActive(false);
            }
            else if(isGunMenu)
            {
                isExit = false;
                firstMenu.SetActive(false);
                exitDailog.SetActive(false);
                WeponMenu.SetActive(true);
                settingsMenu.SetActive(false);
                missionRewardPannel.SetActive(false);
            }
            else
            {
                firstMenu.SetActive(true);
                exitDailog.SetActive(false);
            }
        }
    }
    void ShowIntertitialOnStart()
    {

    }
    void ShowIntertitialOnEnd()
    {

    }
    IEnumerator Load()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();

        yield return new WaitForSeconds(0.0f);
    }
    
}
