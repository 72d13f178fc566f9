// Stand-in for the Google Mobile Ads demo script (GoogleMobileAds.Api), an ad service that isn't
// rebuilt here: each request prints a line instead of showing an ad.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class GoogleMobileAdsDemoScript : MonoBehaviour
    {
        public void RequestBanner()
        {
            Debug.Log("Ad: banner requested");
        }

        public void ShowInterstitial()
        {
            Debug.Log("Ad: interstitial shown");
        }
    }
}
