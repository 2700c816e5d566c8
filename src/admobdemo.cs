using UnityEngine;
using admob;
using UnityEngine.UI;
public class admobdemo : MonoBehaviour
{
    //The banner and interstitial I created are hidden when games starts, if you want to show banner when game starts, make this true
    public bool XShowBannerOnStart;
    // Use this for initialization
    void Start () {
        Admob.Instance().bannerEventHandler += onBannerEvent;
        Admob.Instance().interstitialEventHandler += onInterstitialEvent;
        Admob ad = Admob.Instance();
        ad.initAdmob("ca-app-pub-0000000000000000/0000000000", "ca-app-pub-0000000000000000/1111111111");
        if (XShowBannerOnStart)
        {
            XShowBanner("Bottom");
        }
    }
    //Invoke this method to show banner, specify position of the banner by string
    public void XShowBanner(string XBannerPosition)
    {
        // An empty string also means Bottom; any other value but "Top", null included, shows no
        // banner.
        if (XBannerPosition == "Bottom" || XBannerPosition == string.Empty)
        {
            Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.BOTTOM_CENTER, 0);
        }
        if (XBannerPosition == "Top")
        {
            Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_CENTER, 0);
        }
    }
    //Invoke this method to hide banner
    public void XHideBanner()
    {
        Admob.Instance().removeBanner();
    }
    public void XShowInterstitial()
    {
        Admob ad = Admob.Instance();
        // When not ready this only starts a load; onInterstitialEvent then shows the ad once it
        // has loaded.
        if (ad.isInterstitialReady())
        {
            ad.showInterstitial();
        }
        else
        {
            ad.loadInterstitial();
        }
    }
    
    void onInterstitialEvent(string eventName, string msg)
    {
        Debug.Log("handler onAdmobEvent---" + eventName + "   " + msg);
        // Every loaded interstitial is shown at once, so a load started anywhere else also shows
        // it.
        if (eventName == AdmobEvent.onAdLoaded)//we can showInterstitial now
        {
            Admob.Instance().showInterstitial();
        }
    }
    void onBannerEvent(string eventName, string msg)
    {
        Debug.Log("handler onAdmobBannerEvent---" + eventName + "   " + msg);
    }
}
