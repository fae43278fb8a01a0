/*
 * Wraps the AdmobAd singleton for a Unity scene. Start initializes it with inspector-set IDs,
 * subscribes to AdmobAdAgent's interstitial events, and requests a top-centred smart banner and an
 * interstitial. A private flag records whether an interstitial has loaded; showing one clears it,
 * and resuming the app requests a new one only while the flag is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdmobManager : MonoBehaviour
{
    [SerializeField]
    private string _bannerID;

    [SerializeField]
    private string _interstitialID;

    private bool isInterstitialReady = false;

    public bool IsInterstitialReady
    {
        get
        {
            return isInterstitialReady;
        }
    }

    public void ShowInterstitial()
    {
        if (!isInterstitialReady) return;
        // The flag is cleared before showing, so until OnInterstisialsLoaded sets it again, later
        // calls return without showing anything.
        isInterstitialReady = false;
        AdmobAd.Instance().ShowInterstitialAd();
    }

    public void ShowBanner()
    {
        AdmobAd.Instance().RefreshBannerAd();
        AdmobAd.Instance().ShowBannerAd();
    }

    public void HideBanner()
    {
        AdmobAd.Instance().HideBannerAd();
    }

    public void OnInterstisialsLoaded()
    {
        Debug.Log("Interstitial Received");
        isInterstitialReady = true;
    }

    public void OnFailedToReceiveAdInterstitial(string error)
    {
        Debug.LogError(error);
    }

    // Use this for initialization
    void Start()
    {
        AdmobAd.Instance().Init(_bannerID, _interstitialID);
        AdmobAdAgent.OnReceiveAdInterstitial += OnInterstisialsLoaded;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial += OnFailedToReceiveAdInterstitial;
        AdmobAd.Instance().LoadInterstitialAd(true);
        AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.TopCenter, true);
    }

    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            Debug.LogError("asdljhakdsjhakjsdhaksjdhkasjhd");
            // Skips the request when a loaded interstitial is still waiting to be shown.
            if (!isInterstitialReady)
            {
                AdmobAd.Instance().LoadInterstitialAd(true);
            }
        }
    }
}
