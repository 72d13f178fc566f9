/*
 * Sets up a level each time the component is enabled. It reads the level number from the shared
 * GlobalConstant.Global state and writes that level's time limit, kill target, health decrease
 * ratio and fire stop time back into the same state. It also places the player at the level's
 * spawn point and activates the level's objects. While isGameStart is false, OnGUI covers the
 * screen with a tutorial texture, and a full-screen invisible button sets the flag on the first
 * tap. AllowToMovePlayer lets other code ask whether the selected level holds the player in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelHandler : MonoBehaviour
{
	/// <summary>
	/// Spawn points indexed by level minus one: level 1 uses element 0 and level 15 uses element
	/// 14, so all fifteen branches need at least 15 entries.
	/// </summary>
	public Transform[] playerPosition;
	public GameObject Player;
	public GameObject menuCam;
	/// <summary>
	/// Each of these arrays is activated only by its own level's branch in OnEnable, and nothing in
	/// this class deactivates them.
	/// </summary>
	public GameObject[] ObjectsShowInLevel1;
	public GameObject[] ObjectsShowInLevel2;
	public GameObject[] ObjectsShowInLevel3;
	public GameObject[] ObjectsShowInLevel4;
	public GameObject[] ObjectsShowInLevel5;
	public GameObject[] ObjectsShowInLevel6;
	public GameObject[] ObjectsShowInLevel7;
	public GameObject[] ObjectsShowInLevel8;
	public GameObject[] ObjectsShowInLevel9;
	public GameObject[] ObjectsShowInLevel10;
	public GameObject[] ObjectsShowInLevel11;
	public GameObject[] ObjectsShowInLevel12;
	public GameObject[] ObjectsShowInLevel13;
	public GameObject[] ObjectsShowInLevel14;
	public GameObject[] ObjectsShowInLevel15;
	public Timer timer;
	public GameObject GameOn;
	private GameObject currnetMenus;
	public Transform parentObject;
	private Animator animator;
	//tutorial
	public Texture txtTutorial;
	/// <summary>
	/// Rectangle sized from Screen.width and Screen.height in OnEnable and shared by the tutorial
	/// texture and its button.
	/// </summary>
	private Rect rectFullScreen;
	/// <summary>
	/// OnEnable replaces this with a new GUIStyle, so any style set in the Inspector is overwritten
	/// and the button draws nothing over the texture.
	/// </summary>
	public GUIStyle guiEmptyStyle;
	//scen
	public GameObject[] scens;
	public Transform[] scenPositions;
	public Vector3[] sceneRotaion;
	/// <summary>
	/// Indexed by level minus one in OnEnable and copied to firStopTime, so level 3 reads
	/// stopfireTime[2]; an array shorter than the level number throws IndexOutOfRangeException
	/// there.
	/// </summary>
	public float[] stopfireTime;
	public string playerTag = "Player";
	/// <summary>
	/// Starts at 1 and is overwritten from GlobalConstant.Global.currentLevel on every enable;
	/// AllowToMovePlayer tests this value.
	/// </summary>
	int selectedLevel =1 ;
	/// <summary>
	/// Levels for which AllowToMovePlayer returns false; values above 15 match no branch in
	/// OnEnable.
	/// </summary>
	int[] levelInPlayerNotMove=new int[13]{3,4,5,6,10,11,12,13,16,20,21,22,23};

	public void btnStartClick()
	{
	}

	/// <summary>
	/// Runs on every enable, so re-enabling the object resets health, the timer flag and the game
	/// start, re-places the player and re-activates that level's objects.
	/// </summary>
	void OnEnable()
	{
		// currentLevel must be 1 or higher here, because 0 would index stopfireTime[-1] and throw
		// before anything else is set up.
		GlobalConstant.Global.firStopTime=stopfireTime[GlobalConstant.Global.currentLevel-1];
		this.selectedLevel=GlobalConstant.Global.currentLevel;
		GlobalConstant.Global.currentLevel=selectedLevel;
		selectedLevel=GlobalConstant.Global.currentLevel;
		// Taken once per enable, so a later change in screen size is not picked up until the
		// component is enabled again.
		rectFullScreen = new Rect (0, 0, Screen.width, Screen.height);
		guiEmptyStyle = new GUIStyle();
		GlobalConstant.Global.ismainMenu = false;
		// Keeps the device screen on during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		print (selectedLevel+" level");
		// Full health and no timer are defaults that the branches below may override; only the
		// level 1 and level 6 branches set useTimer back to true.
		GlobalConstant.Global.playerHealth = 100;
		GlobalConstant.Global.useTimer = false;
		// The tutorial shows, and the timer waits, until a tap starts the game.
		GlobalConstant.Global.isGameStart = false;

		// Each branch places the player at playerPosition[level-1] with a fixed rotation, then
		// sets the kill target, health decrease ratio and time limit and activates that level's
		// objects. A level outside 1 to 15 matches no branch, so the player keeps its position and
		// the earlier targetKill, targetTime and playerHealthDecRatio stay in the shared state.
		if (selectedLevel == 1) //1
		{
			GlobalConstant.Global.useTimer = true;
			GlobalConstant.Global.targetTime = 120;
			Player.transform.position=playerPosition[0].transform.position;
			// Rotation given as raw quaternion components rather than Euler angles; every branch
			// uses the same value.
			Player.transform.rotation =new Quaternion(0,0.7166096f,0,0.9216838f);
			GlobalConstant.Global.targetKill=1;
			GlobalConstant.Global.playerHealthDecRatio=5;
			if (ObjectsShowInLevel1 != null) 
			{
				foreach (GameObject objectsFor in ObjectsShowInLevel1) 
				{
					objectsFor.SetActive (true);
				}
			}
		}
		//#2
		else if(selectedLevel == 2)
		{
			
			GlobalConstant.Global.targetTime = 120;
			Player.transform.position=playerPosition[1].transform.position;
			Player.transform.rotation =new Quaternion(0,0.7166096f,0,0.9216838f);
			GlobalConstant.Global.targetKill=2;
			GlobalConstant.Global.playerHealthDecRatio=10;
			if (ObjectsShowInLevel1 != null) 
			{
				foreach (GameObject objectsFor in ObjectsShowInLevel2) 
				{
					objectsFor.SetActive (true);
				}
			}

		}//#3
		else if(selectedLevel == 3)
		{
			Player.transform.position=playerPosition[2].transform.position;
			Player.transform.rotation =new Quaternion(0,0.7166096f,0,0.9216838f);
			GlobalConstant.Global.targetKill=3;
			GlobalConstant.Global.playerHealthDecRatio=5;
			GlobalConstant.Global.targetTime = 120;
			if (ObjectsShowInLevel1 != null) 
			{
				foreach (GameObject objectsFor in ObjectsShowInLevel3) 
				{
					objectsFor.SetActive (true);
				}
			}
		}//#4
		else if(selectedLevel == 4)
		{
			Player.transform.position=playerPosition[3].transform.position;
			Player.transform.rotation =new Quaternion(0,0.7166096f,0,0.9216838f);
			GlobalConstant.Global.targetKill=4;
			GlobalConstant.Global.playerHealthDecRatio=5;
			GlobalConstant.Global.targetTime = 120;
			if (ObjectsShowInLevel1 != null) 
			{
				foreach (GameObject objectsFor in ObjectsShowInLevel4) 
				{
					objectsFor.SetActive (true);
				}
			}
		}//#5
		else if(selectedLevel == 5)
		{
			Player.transform.position=playerPosition[4].transform.position;
			Player.transform.rotation =new Quaternion(0,0.7166096f,0,0.9216838f);
			GlobalConstant.Global.targetKill=5;
			GlobalConstant.Global.playerHealthDecRatio=5;
			GlobalConstant.Global.targetTime = 120;
			if (ObjectsShowInLevel1 != null) 
			{
				foreach (GameObject objectsFor in ObjectsShowInLevel5) 
				{
					objectsFor.SetActive (true);
				}
			}
		}//#6
		else if(selectedLevel == 6)
		{
			Player.transform.position=playerPosition[5].transform.position;
			Player.transform.rotation =new Quaternion(0,0.7166096f,0,0.9216838f);
			GlobalConstant.Global.targetKill=6;
			GlobalConstant.Global.playerHealthDecRatio=5;
			GlobalConstant.Global.useTimer = true;
			GlobalConstant.Global.targetTime = 100;
			if (ObjectsShowInLevel1 != null) 
			{
				foreach (GameObject objectsFor in ObjectsShowInLevel6) 
				{
					objectsFor.SetActive (true);
				}
			}
		}//#7
		else if(selectedLevel == 7)
		{
			Player.transform.position=playerPosition[6].transform.position;
			Player.transform.rotation =new Quaternion(0,0.7166096f,0,0.9216838f);
			GlobalConstant.Global.targetKill=7;
			GlobalConstant.Global.playerHealthDecRatio=10;
			GlobalConstant.Global.targetTime = 100;
			if (ObjectsShowInLevel1 != null) 
			{
				foreach (GameObject objectsFor in ObjectsShowInLevel7) 
				{
					objectsFor.SetActive (true);
				}
			}
		}//#8
		else if(selectedLevel == 8)
		{
			Player.transform.position=playerPosition[7].transform.position;
			Player.transform.rotation =new Quaternion(0,0.7166096f,0,0.9216838f);
			GlobalConstant.Global.targetKill=8;
			GlobalConstant.Global.playerHealthDecRatio=5;
			GlobalConstant.Global.targetTime = 100;
			if (ObjectsShowInLevel1 != null) 
			{
				foreach (GameObject objectsFor in ObjectsShowInLevel8) 
				{
					objectsFor.SetActive (true);
				}
			}
		}//#9
		else if(selectedLevel == 9)
		{
			Player.transform.position=playerPosition[8].transform.position;
			Player.transform.rotation =new Quaternion(0,0.7166096f,0,0.9216838f);
			GlobalConstant.Global.targetKill=9;
			GlobalConstant.Global.playerHealthDecRatio=9;
			GlobalConstant.Global.targetTime = 120;
			if (ObjectsShowInLevel1 != null) 
			{
				foreach (GameObject objectsFor in ObjectsShowInLevel9) 
				{
					objectsFor.SetActive (true);
				}
			}
		}//#10
		else if(selectedLevel == 10)
		{
			Player.transform.position=playerPosition[9].transform.position;
			Player.transform.rotation =new Quaternion(0,0.7166096f,0,0.9216838f);
			GlobalConstant.Global.targetKill=10;
			GlobalConstant.Global.playerHealthDecRatio=5;
			GlobalConstant.Global.targetTime = 120;
			if (ObjectsShowInLevel1 != null) 
			{
				foreach (GameObject objectsFor in ObjectsShowInLevel10) 
				{
					objectsFor.SetActive (true);
				}
			}
		}//#11
		else if(selectedLevel == 11)
		{
			Player.transform.position=playerPosition[10].transform.position;
			Player.transform.rotation =new Quaternion(0,0.7166096f,0,0.9216838f);
			GlobalConstant.Global.targetKill=10;
			GlobalConstant.Global.playerHealthDecRatio=5;
			GlobalConstant.Global.targetTime = 120;
			if (ObjectsShowInLevel1 != null) 
			{
				foreach (GameObject objectsFor in ObjectsShowInLevel11) 
				{
					objectsFor.SetActive (true);
				}
			}
		}//#12
		else if(selectedLevel == 12)
		{
			Player.transform.position=playerPosition[11].transform.position;
			Player.transform.rotation =new Quaternion(0,0.7166096f,0,0.9216838f);
			GlobalConstant.Global.targetKill=120;
			GlobalConstant.Global.playerHealthDecRatio=5;
			// 15*60 gives 900, the largest time limit of the fifteen levels, paired with a kill
			// target of 120.
			GlobalConstant.Global.targetTime = 15*60;
			if (ObjectsShowInLevel1 != null) 
			{
				foreach (GameObject objectsFor in ObjectsShowInLevel12) 
				{
					objectsFor.SetActive (true);
				}
			}
		}//#13
		else if(selectedLevel == 13)
		{
			Player.transform.position=playerPosition[12].transform.position;
			Player.transform.rotation =new Quaternion(0,0.7166096f,0,0.9216838f);
			// Shares level 12's time limit of 900 with a lower kill target of 80.
			GlobalConstant.Global.targetKill=80;
			GlobalConstant.Global.playerHealthDecRatio=5;
			GlobalConstant.Global.targetTime = 15*60;
			if (ObjectsShowInLevel1 != null) 
			{
				foreach (GameObject objectsFor in ObjectsShowInLevel13) 
				{
					objectsFor.SetActive (true);
				}
			}
		}//#14
		else if(selectedLevel == 14)
		{
			Player.transform.position=playerPosition[13].transform.position;
			Player.transform.rotation =new Quaternion(0,0.7166096f,0,0.9216838f);
			GlobalConstant.Global.targetKill=10;
			GlobalConstant.Global.playerHealthDecRatio=5;
			// Levels 14 and 15 share the shortest time limit here, 80.
			GlobalConstant.Global.targetTime = 80;
			if (ObjectsShowInLevel1 != null) 
			{
				foreach (GameObject objectsFor in ObjectsShowInLevel14) 
				{
					objectsFor.SetActive (true);
				}
			}
		}//#15
		else if(selectedLevel == 15)
		{
			Player.transform.position=playerPosition[14].transform.position;
			Player.transform.rotation =new Quaternion(0,0.7166096f,0,0.9216838f);
			GlobalConstant.Global.targetKill=10;
			GlobalConstant.Global.playerHealthDecRatio=5;
			GlobalConstant.Global.targetTime = 80;
			if (ObjectsShowInLevel1 != null) 
			{
				foreach (GameObject objectsFor in ObjectsShowInLevel15) 
				{
					objectsFor.SetActive (true);
				}
			}
		}
		// Only the exact stored string "False" mutes; a missing key defaults to "True", so sound
		// stays on unless the preference was set off. AudioListener.volume is global and affects
		// all audio in the scene.
		if(PlayerPrefs.GetString("MusicOn","True")=="False")
		{
			AudioListener.volume =0;
		}
		else
		{
			AudioListener.volume=1;
		}
	}
	/// <summary>
	/// Scans levelInPlayerNotMove for selectedLevel: level 4 is in the list, so the result is
	/// false, while level 2 is not, so the result is true. The answer reflects the level taken at
	/// the last OnEnable.
	/// </summary>
	public bool AllowToMovePlayer()
	{
		foreach(int l in levelInPlayerNotMove)
		{
			if(selectedLevel==l)
			{
				return false;
			}
		}

		return true;
	}
//tutorial


	void OnGUI()
	{
		//showing tutorial
		if (!GlobalConstant.Global.isGameStart)
		{
			// OnGUI can run several times per frame, and the tutorial is drawn across the whole
			// screen on each call for as long as isGameStart stays false.
			GUI.DrawTexture(rectFullScreen, txtTutorial);
			// Invisible button over the same rectangle; when it reports a click or tap,
			// isGameStart flips and later calls skip the tutorial. Re-enabling the component
			// resets the flag and shows the tutorial again.
			if(GUI.Button(rectFullScreen,string.Empty,guiEmptyStyle))
			{
				GlobalConstant.Global.isGameStart=true;
			}
		}
	}
}
