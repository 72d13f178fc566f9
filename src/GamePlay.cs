/*
 * Runs one level's HUD and end-of-level flow, polling shared flags in GlobalConstant.Global each
 * frame. Start resets those flags and sizes the fire bar. Update refreshes the HUD, counts the
 * water timer down and fires the game-over or success sequence once. btnClick maps UI button names
 * to scene loads, pause and resume, water on and off, and external store links.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using UnityEngine.SceneManagement;
public class GamePlay : MonoBehaviour {
	public GameObject gameOn,Slider,gameOver,gameSucces,gamePause,pushbtn;
	/// <summary>
	/// Set when the game-over or success sequence starts, so that only one of them runs, once.
	/// </summary>
	bool isRun=false;
	public Text timeText,Targert,rescue;
	public ParticleSystem waterpartical;
	public ParticleSystemDestroyer Particals;
	public Slider fireBar;
	public AudioClip[] audioclips;
	public AudioSource audiosurce;
	private GoogleMobileAdsDemoScript googleMobileAdsDemoScript;
	/// <summary>
	/// True while the water button is held active; Update then drains firStopTime by one per frame.
	/// </summary>
	private bool isWaterFall=false;
	void Start () {
		googleMobileAdsDemoScript = FindObjectOfType<GoogleMobileAdsDemoScript> ();
		googleMobileAdsDemoScript.RequestBanner();
		Particals = FindObjectOfType<ParticleSystemDestroyer>();
		isRun = false;
		gameOver.SetActive (false);
		Slider.SetActive (false);
		GlobalConstant.Global.isGameOver = false;
		GlobalConstant.Global.isSuccess = false;
		GlobalConstant.Global.stopPointClear = 0;
		GlobalConstant.Global.allThingsStop = false;
		GlobalConstant.Global.isPause = false;
		GlobalConstant.Global.isStop = false;
		Time.timeScale = 1f;
		pushbtn.SetActive (false);
		isRun = false;
		GlobalConstant.Global.ThroughWater = false;
		// The bar's maximum is the starting countdown value, so the bar starts full and empties as
		// the countdown falls.
		fireBar.maxValue = GlobalConstant.Global.firStopTime;
	}

	void Awake () {
		isWaterFall = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Runs on every 30th frame.
		if (Time.frameCount % 30 == 0)
		{
			Application.targetFrameRate = 45;
			System.GC.Collect();
		}
		if (GlobalConstant.Global.ThroughWater) {
			pushbtn.SetActive (true);
			gameOn.SetActive (false);
			Slider.SetActive (true);
		}
		if (isWaterFall) {
			float timeLeft = GlobalConstant.Global.firStopTime;
			// Countdown example: a value of 3 becomes 2, 1 and then 0 over three frames, and on
			// the fourth frame the zero branch stops the water and flags success.
			if (timeLeft >= 0) {
				if (timeLeft == 0) {
					waterpartical.Stop ();
					GlobalConstant.Global.isSuccess = true;
					Particals.stopTime = 0;
				} else {
					GlobalConstant.Global.firStopTime--;
					fireBar.value = GlobalConstant.Global.firStopTime;
					print (timeLeft);
				}
			}
		}
		Targert.text=GlobalConstant.Global.targetKill+string.Empty;
		rescue.text=GlobalConstant.Global.stopPointClear+string.Empty;
		// Formats whole seconds as minutes:seconds, so 125 shows as "2:05".
		string timer=string.Format ("{0}:{1:00}", (int)GlobalConstant.Global.timeleft / 60, (int)GlobalConstant.Global.timeleft % 60);
		timeText.text = timer;
		// The HUD above still refreshes while paused, because Update keeps running when timeScale
		// is 0.
		if (GlobalConstant.Global.isPause) {
			return;
		}
		if (GlobalConstant.Global.isGameOver&&!isRun) {
			isRun = true;
			audiosurce.PlayOneShot (audioclips [1],1.0f);
			gameOver.SetActive (true);
			gameOn.SetActive (false);
			showAds ();
		}
		if (GlobalConstant.Global.isSuccess&&!isRun) {
			isRun = true;
			audiosurce.PlayOneShot (audioclips [0],1.0f);
			// The success panel and the ad appear four seconds after the success sound starts.
			Invoke ("GameSuccess", 4);
			Invoke ("showAds", 4);
			gameOn.SetActive (false);
			// Unlocking advances only when the highest unlocked mission (default 1) is the level
			// just cleared. If missions up to 3 are unlocked, replaying level 2 leaves it at 3,
			// while clearing level 3 raises it to 4.
			int missionUnlock=PlayerPrefs.GetInt("MissionUnlock",1);
			if (missionUnlock == GlobalConstant.Global.currentLevel) {
				missionUnlock++;
			}
			PlayerPrefs.SetInt ("MissionUnlock", missionUnlock);
			PlayerPrefs.Save ();
		}
	}
	void GameSuccess(){
		gameSucces.SetActive (true);
	}
	void showAds(){
		googleMobileAdsDemoScript.ShowInterstitial();
	}
	/// <summary>
	/// The name comes from the UI button's click handler; unknown names do nothing.
	/// </summary>
	public void btnClick(string name){
		switch (name) {
		case "btnMenu"				:	SceneManager.LoadScene ("Menu"); 
										gamePause.SetActive (false); 
										Time.timeScale = 1f;
										GlobalConstant.Global.isPause = false;
										showAds ();
										break;
		// The scene change happens after this call returns, so the flag resets below still run.
		case "btnRestart" 			:  	Application.LoadLevel (Application.loadedLevel); 
										gamePause.SetActive (false);
										Time.timeScale = 1f;
									 	GlobalConstant.Global.isPause = false;
										GlobalConstant.Global.isStop = false;
										GlobalConstant.Global.allThingsStop = false;
										break;
		case "btnNext" 				: 	SceneManager.LoadScene ("Menu");
										Time.timeScale = 1f;
										GlobalConstant.Global.isPause = false;
										GlobalConstant.Global.moveToNextMission = true;
										showAds ();
										break;
		case "btnpause" 			:	showAds ();
		                                GlobalConstant.Global.isPause = true;Time.timeScale=0f; break;
		case "btnResume"			:	Time.timeScale = 1f;GlobalConstant.Global.isPause = false; break;
		case "btnThrought"			:	print("IsCall");isWaterFall=true; GlobalConstant.Global.startwater = true; waterpartical.Play(); break;
		case "StopWater" 			:	isWaterFall = false; waterpartical.Stop(); break;
		case "Abumlance" 			:	Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.city.ambulance.rescue.driver.simulator2017");  break;
		case "superHero" 			:	Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.grand.superhero.city"); break;
		case "blueWhale" 			:	Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.shark.game.challenge2017");	break;
		case "animal" 				:	Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.animal.transport.truck.cargo.simulator.game");		break;

		}
	}
}
