/*
 * Initializes the Facebook SDK on Awake and lets a UI call share a fixed store link, logging in
 * with read permissions first when no user is logged in. A successful login goes straight on to
 * the share, while cancellations and share results are only logged. When the SDK's hide-unity
 * callback reports the game shown, time scale is restored to 1.
 */
using UnityEngine;
using Facebook.Unity;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
public class FacebookController : MonoBehaviour {

	List<string>Perms = new List<string>(){"public_profile", "email", "user_friends"};
	void Awake () {
		FB.Init (FBIntialized, onUnityWorking);
	}
	void FBIntialized()
	{
		if (FB.IsInitialized) {
			Debug.Log ("Sucesss");
		}
		else {
			Debug.Log ("failed");
		}
	}



	void FBLogincallback ( IResult result)
	{
		if (result.Cancelled) {
			Debug.LogError ("user cancel the request");
		}
		else {
		     Debug.Log("user loginSuceesfully");
			sharelink();
		}

	}
void FBShareCallback (IShareResult result) {
		if (result.Cancelled) {
			Debug.LogError ("user cancel");
		}
		else {
			Debug.Log("sahre sucessfully");
		}
	}
	void onUnityWorking(bool unity)
	{
		if (unity) {
			Debug.Log ("unity working");
			Time.timeScale=1;
		}
		else {
			    Debug.Log("unity notWorking");
		}
	}
	public void sharelink()
	{
		FB.ShareLink (contentURL: new System.Uri ("https://play.google.com/store/apps/details?id=com.privoto.grand.ny.real.fire.fighter.city.superhero.rescue.mission18"), contentTitle: "Grand NY Real Fire Fighter", contentDescription: "#FreeFireFighterGame", callback: FBShareCallback);

	}
	public void Facebooksahre()
	{
	if (!FB.IsLoggedIn) {FB.LogInWithReadPermissions (Perms, FBLogincallback); }
    else {
			 Debug.Log("User Loging");
			sharelink ();
		}
	}
	/// <summary>
	/// When logged in, logs the token's expiry time; otherwise asks the SDK to refresh the current
	/// access token and comes back here with that result.
	/// </summary>
	void RefreshCallback(IAccessTokenRefreshResult result) {
		if (FB.IsLoggedIn) {
			Debug.Log(result.AccessToken.ExpirationTime.ToString());
		} else {
			FB.Mobile.RefreshCurrentAccessToken(RefreshCallback);
		}
	}
}
