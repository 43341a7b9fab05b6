using UnityEngine;
using GoogleMobileAds.Api;

public class AdMob : MonoBehaviour
{
    public string BannerId; //the banner's ad unit id

    //Shows a banner at the bottom of the screen
    public void RequestBanner()
    {
        BannerView Banner = new BannerView(BannerId, AdSize.Banner, AdPosition.Bottom);
        Banner.LoadAd(new AdRequest.Builder().Build());
    }
}
