/*
 * Wraps two ad SDKs behind static calls. On Start it configures AdColony for a single zone, then
 * pre-caches a Chartboost interstitial and a more-apps page at the default location.
 * PlayAdcolonyVideoAd shows a video when that zone has one ready; otherwise it requests a
 * Chartboost interstitial, so every call makes some ad attempt.
 */
using UnityEngine;

public class AdManager : MonoBehaviour {
	//================== Adcolony ========================
	private const string AppId = "YOUR_ADCOLONY_APP_ID";
	private const string ZoneId = "YOUR_ADCOLONY_ZONE_ID";

	//================== Chartboost ==============================
	private string ChartboostAppId = "YOUR_CHARTBOOST_APP_ID";
	private string ChartboostAppSignture = "YOUR_CHARTBOOST_APP_SIGNATURE";

	private void Awake(){
	}

	/// <summary>
	/// AdColony is configured before the Chartboost caching. The static show methods call the SDKs
	/// directly and do not check that Start has run.
	/// </summary>
	void Start () {
		Initialize();
		InitializeChartBoost ();
	}
		
	public void Initialize()
	{
		AdColony.Configure("version:1.0,store:google", AppId, new[] { ZoneId });
	}

	/// <summary>
	/// Returns true only when the AdColony video was shown. False means the Chartboost interstitial
	/// was requested instead.
	/// </summary>
	public static bool PlayAdcolonyVideoAd()
	{
		if (AdColony.IsVideoAvailable(ZoneId))
		{
			Debug.Log("Play AdColony Video");
			AdColony.ShowVideoAd(ZoneId);
			return true;
		}
		Debug.Log("Video Not Available");
		showCBInterstitial ();
		return false;
	}

	private void OnVideoNotFound()
	{
		Debug.Log("OnVideoNotFound");
	}

	private void OnVideoFinished(bool ad_was_shown)
	{
		Debug.Log("On Video Finished");
	}
		
	//================ Chartboost Functions ==========================
	private void InitializeChartBoost(){
		ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.Default);
		ChartboostSDK.Chartboost.cacheMoreApps (ChartboostSDK.CBLocation.Default);
	}

	public static void showCBInterstitial(){
		ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
	}

	public static void showMoreApps(){
		ChartboostSDK.Chartboost.showMoreApps (ChartboostSDK.CBLocation.Default);
	}

}
