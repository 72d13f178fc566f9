/*
 * Holds game-wide mutable state as static fields that every scene shares, plus store links built
 * from the selected market. Scripts such as the level selector write fields like currentLevel
 * before loading a scene. Statics outlive scene loads, so the gameplay scene reads the same
 * values. The link properties are recomputed on each read from currentMarkeet and appPackage.
 */
using UnityEngine;


namespace GlobalConstant
{
	public class Global
	{
		/// <summary>
		/// Store targets; currentMarkeet picks which branch the link properties return.
		/// </summary>
		public enum MARKEET { GOOGLE_PLAY, APP_STORE, AMAZON, SAMSUNG }
		/// <summary>
		/// Read by MarkeetLink once during type initialization (for shareText) and again on every
		/// later link read.
		/// </summary>
		public static MARKEET currentMarkeet = MARKEET.GOOGLE_PLAY;
		public static int missionReward = 250;
		public static int chips = 0;
		public static int score = 0;
		public static int gold = 0;
		public static bool isPause = false;
		public static bool isGameOver = false;
		public static bool isSuccess = false;
		public static bool isGameStart = true;
		public static bool isNextLevel = false;
		public static int targetKill = 19;
		public static int totalhaliKill=0;
		public static int maximumBulletInMagazine = 0;
		public static int AmoInMagZin = 0;
		public static int targetHeadShots = 0;
		public static bool isLastBullet = false;
		public static bool genObjs = true;
		public static bool isRain = false;
		public static float objGenerateTime = 7f;
		public static bool useTimer = false;
		public static bool isBulletFired = false;
		public static bool restartLevel = false;
		public static float playerHealth = 100;
		public static float playerHealthDecRatio = 3;
		public static string PASSWORD = "<PASSWORD>";  
		public static bool IS_DEBUG_MODE = false;
		public static bool isStopePoint = false;
		public static bool isLastPoint = false;
		public static int totalKill = 0;
		public static int headShots = 0;
		public static int bodyshot = 0;
		public static int legShot = 0;
		public static int currentLevel = 1;
		public static int DestroyCount = 1;
		public static bool ismainMenu = false;
		public static int totalBulletShot = 0;
		public static float gunFireRate = 0.8f;
		public static float gunReloadTime = 0.3f;
		public static float gunZoom = 30f;
		public static int bulletDamageRatio = 100;
		public static int totalCoins = 1;
		public static int currentGun = 0;
		public static bool isSoilder = false;
		public static bool isFirstFire = false;
		public static bool isCivilian = false;
		public static bool isActionCam = false;
		public static bool isStop = false;
		public static float timeleft;
		public static bool allThingsStop;
		public static float firStopTime;
		public static string shareSubj = "Assassin Sniper 3D Mission";
		/// <summary>
		/// Built once when the class is first initialized, so it embeds the link for the market set
		/// at that moment; changing currentMarkeet later does not update this text.
		/// </summary>
		public static string shareText = "Hi, check thisAssassin Sniper 3D Mission Game. Free download  " + MarkeetLink;
		public static bool moveToNextMission = false;
		public static int stopPointClear = 0;
		public static float targetTime = 0;
		public static bool startwater = false;
		public static bool NextObjects = false;
		public static bool ThroughWater = false;
		/// <summary>
		/// Compares currentMarkeet against the four named values in turn; the final else is reached
		/// only for a value outside those members, such as one cast from an int.
		/// </summary>
		public static string MarkeetLink { 
			get {
				if (currentMarkeet == MARKEET.GOOGLE_PLAY) {
					return "http://play.google.com/store/apps/details?id=" + appPackage;
				} else if (currentMarkeet == MARKEET.APP_STORE) {
					return "itms://itunes.com/apps/" + appPackage;
				} else if (currentMarkeet == MARKEET.SAMSUNG) {
					return "http://apps.samsung.com/earth/appquery/appDetail.as?COUNTRY_CODE=PAK&appId=" + appPackage;
				} else if (currentMarkeet == MARKEET.AMAZON) {
					return "http://www.amazon.com/gp/mas/dl/android?p=" + appPackage;
				} else {
					return "https://play.google.com/store/apps/details?id="+appPackage;
				}

			} 

		}
		public static string MoreappsLink { 
			get {
				// Unlike the other branches, the Google Play branch returns a fixed listing that
				// does not use appPackage.
				if (currentMarkeet == MARKEET.GOOGLE_PLAY) {
					return "https://play.google.com/store/apps/details?id=com.privoTo.angry.bull&hl=en";
				} else if (currentMarkeet == MARKEET.APP_STORE) {
					return "itms://itunes.com/apps/" + appPackage;
				} else if (currentMarkeet == MARKEET.SAMSUNG) {
					return "http://apps.samsung.com/earth/appquery/appDetail.as?COUNTRY_CODE=PAK&appId=" + appPackage;
				} else if (currentMarkeet == MARKEET.AMAZON) {
					return "http://www.amazon.com/gp/mas/dl/android?p=" + appPackage;
				} else {
					return "https://play.google.com/store/apps/details?id="+appPackage;
				}

			} 

		}
		/// <summary>
		/// A getter returning a literal rather than a field, so shareText can use it during static
		/// initialization whatever the declaration order.
		/// </summary>
		public static string appPackage { get {return "pelvidor.assassin.sniper.mission";}}
	}

}
