/*
 * Drives the level-select menu. On start it unlocks as many level buttons as the saved unlock
 * count. Each click either stores the chosen level in Global.currentLevel and loads the one
 * gameplay scene, or returns to the main menu. Every level loads "GamePlay1", so gameplay can tell
 * levels apart only by Global.currentLevel.
 */
using GlobalConstant;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



public class LevelSelectionController : MonoBehaviour {

	int selectedLevel;
	public Button[] levels;
	public GameObject[] lockimgelist;
	public GameObject loadingScreen;
	public GameObject mainlevel;

	/// <summary>
	/// Read from the PlayerPrefs key MissionUnlock; the default of 1 means a fresh install opens
	/// level 1.
	/// </summary>
	int missionUnlock;
	void Start(){
		missionUnlock =PlayerPrefs.GetInt ("MissionUnlock",1);
		print (missionUnlock);
		// Unlocks indices 0 to missionUnlock-1 in both arrays in step: a stored 3 makes buttons 0,
		// 1 and 2 clickable and hides their lock images. Both arrays need at least missionUnlock
		// entries, and later buttons keep their scene settings.
		for (int i = 0; i < missionUnlock; i++) {
			levels [i].interactable = true;
			lockimgelist [i].SetActive (false);


		}
	
	}
	

	/// <summary>
	/// levelnumber comes from the button's click binding and must match a case exactly, including
	/// the case-sensitive "bACK"; any other string does nothing.
	/// </summary>
	public void levelbtnClick(string levelnumber){
		
		switch (levelnumber) {

		case "1":
			Global.currentLevel = 1;
			this.gameObject.SetActive (false); 
			loadingScreen.SetActive (true);
			// LoadScene replaces the current scene; the static Global.currentLevel survives the
			// load.
			SceneManager.LoadScene ("GamePlay1");
			break;
		case "2":
			Global.currentLevel = 2;
			this.gameObject.SetActive (false);
			loadingScreen.SetActive (true);
			SceneManager.LoadScene ("GamePlay1");
			break;
		case "3":
			Global.currentLevel = 3;
			this.gameObject.SetActive (false);
			loadingScreen.SetActive (true);
			SceneManager.LoadScene ("GamePlay1");
			break;
		case "4":
			Global.currentLevel = 4;
			this.gameObject.SetActive (false);
			loadingScreen.SetActive (true);
			SceneManager.LoadScene ("GamePlay1");
			break;
		case "5":
			Global.currentLevel = 5;
			this.gameObject.SetActive (false);
			loadingScreen.SetActive (true);
			SceneManager.LoadScene ("GamePlay1");
			break;
		case "6":
			Global.currentLevel = 6;
			this.gameObject.SetActive (false);
			loadingScreen.SetActive (true);
			SceneManager.LoadScene ("GamePlay1");
			break;
		case "7":
			Global.currentLevel = 7;
			loadingScreen.SetActive (true);
			this.gameObject.SetActive (false);
			SceneManager.LoadScene ("GamePlay1");
			break;
		case "8":
			Global.currentLevel = 8;
			this.gameObject.SetActive (false);
			loadingScreen.SetActive (true);
			SceneManager.LoadScene ("GamePlay1");
			break;
		case "9":
			Global.currentLevel = 9;
			this.gameObject.SetActive (false);
			loadingScreen.SetActive (true);
			SceneManager.LoadScene ("GamePlay1");
			break;
		case "10":
			Global.currentLevel = 10;
			this.gameObject.SetActive (false);
			loadingScreen.SetActive (true);
			SceneManager.LoadScene ("GamePlay1");
			break;
		case "11":
			Global.currentLevel = 11;
			this.gameObject.SetActive (false);
			loadingScreen.SetActive (true);
			SceneManager.LoadScene ("GamePlay1");
			break;
		case "12":
			Global.currentLevel = 12;
			this.gameObject.SetActive (false);
			loadingScreen.SetActive (true);
			SceneManager.LoadScene ("GamePlay1");
			break;
			case "13":
			Global.currentLevel = 13;
			this.gameObject.SetActive (false);
			loadingScreen.SetActive (true);
			SceneManager.LoadScene ("GamePlay1");
				break;
			case "14":
			Global.currentLevel = 14;
			this.gameObject.SetActive (false);
			loadingScreen.SetActive (true);
			SceneManager.LoadScene ("GamePlay1");
				break;
		case "15":
			Global.currentLevel = 15;
			this.gameObject.SetActive (false);
			loadingScreen.SetActive (true);
			SceneManager.LoadScene ("GamePlay1");
			break;
		case "bACK":
			this.gameObject.SetActive (false);
			mainlevel.SetActive (true);
			break;
		

		}

	}
}
