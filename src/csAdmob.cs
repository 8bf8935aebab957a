/*
 * Creates a standard banner anchored to the top of the screen when the object starts, then loads
 * and shows an ad requested with two test devices added.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class csAdmob : MonoBehaviour
{
    void Start() 
    {
        BannerView banner = new BannerView("YOUR_ADMOB_BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Top);
        
        if(banner != null) {
            AdRequest request = new AdRequest.Builder().AddTestDevice("SIMULATOR")
                                                       .AddTestDevice("YOUR_TEST_DEVICE_ID")
                                                       .Build();
        
            banner.LoadAd(request);
            banner.Show();
        }
    }
}
