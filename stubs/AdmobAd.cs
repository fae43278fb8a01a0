// Stand-in for the AdMob ad plugin, an ad service that is not rebuilt here: no ad is fetched or shown.
// It logs what it is asked, answers loads at once, and keeps the banner's state and the interstitials shown.
using UnityEngine;

public class AdmobAd
{
	public enum BannerAdType { SmartBanner }

	public enum AdLayout { TopCenter }

	static AdmobAd instance;
	string interstitialId;
	public bool bannerLoaded, bannerVisible;
	public int interstitialsShown;

	public static AdmobAd Instance() => instance ??= new AdmobAd();

	public void Init(string bannerId, string interstitialId)
	{
		this.interstitialId = interstitialId;
		Debug.Log($"AdMob: init, banner '{bannerId}', interstitial '{interstitialId}'");
	}

	public void LoadInterstitialAd(bool hide)
	{
		Debug.Log("AdMob: loading interstitial");
		if (string.IsNullOrEmpty(interstitialId)) AdmobAdAgent.Answer("AdMob: no interstitial id given to Init");
		else AdmobAdAgent.Answer(null);
	}

	public void ShowInterstitialAd()
	{
		interstitialsShown++;
		Debug.Log($"AdMob: interstitial shown ({interstitialsShown})");
	}

	public void LoadBannerAd(BannerAdType type, AdLayout layout, bool hide)
	{
		bannerLoaded = true;
		Debug.Log($"AdMob: {type} banner loaded at {layout}");
	}

	public void RefreshBannerAd() => Debug.Log("AdMob: banner refreshed");

	public void ShowBannerAd() => Debug.Log($"AdMob: banner shown ({bannerVisible = true})");

	public void HideBannerAd() => Debug.Log($"AdMob: banner hidden ({!(bannerVisible = false)})");

	internal static void Reset()
	{
		instance = null;
		AdmobAdAgent.Reset();
	}
}

public class AdmobAdAgent
{
	public delegate void OnReceiveAdInterstitial_Delegate();

	public delegate void OnFailedToReceiveAdInterstitial_Delegate(string error);

	public static event OnReceiveAdInterstitial_Delegate OnReceiveAdInterstitial;
	public static event OnFailedToReceiveAdInterstitial_Delegate OnFailedToReceiveAdInterstitial;

	internal static void Answer(string error)
	{
		if (error == null) OnReceiveAdInterstitial?.Invoke();
		else OnFailedToReceiveAdInterstitial?.Invoke(error);
	}

	internal static void Reset() => (OnReceiveAdInterstitial, OnFailedToReceiveAdInterstitial) = (null, null);
}
