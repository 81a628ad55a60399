/*
 * Shows banner and interstitial ads through Google Mobile Ads as a singleton that survives scene
 * loads. Awake keeps only the first instance and preloads a hidden banner and an interstitial.
 * Callers use ShowFullScreenAds and DisplayBannerAds, which act only when DataManager reports
 * IsAdsPurchased as 0 and the matching flag in WebManager's CurrentGameData equals 1. Both ad IDs
 * come from the Android constants.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdsManager : MonoBehaviour {
	private int gameCount;

	#region Banner

	// banner
	private string BANNER_ID_IOS = "YOUR_ADMOB_BANNER_ID_IOS";
	// full
	private string FULLSCREEN_ID_IOS = "YOUR_ADMOB_FULLSCREEN_ID_IOS";

	// banner
	private string BANNER_ID_ANDROID = "YOUR_ADMOB_BANNER_ID_ANDROID";
	// full
	private string FULLSCREEN_ID_ANDROID = "YOUR_ADMOB_FULLSCREEN_ID_ANDROID";

	/// <summary>
	/// Set by the first Awake, so any later copy of this object, such as one in a reloaded scene,
	/// destroys itself before touching Instance or requesting ads.
	/// </summary>
	private static bool instanceFound = false;
	public static AdsManager Instance { get; private set; }
	BannerView bannerView;
	InterstitialAd interstitial;
	bool isFirstTime = true;
	#endregion
	void Awake () {
		if (instanceFound == true) {
			Destroy (gameObject);
			return;
		}
		instanceFound = true;
		DontDestroyOnLoad (this);
		if (Instance == null) {
			Instance = this;
		}
		InitAdmob ();
		InitChartboost ();
	}

	public void InitChartboost () {

		Debug.Log ("  ChartBoost Init  ");
	}

	public void ShowFullScreenAds() {

		// Each network flag is checked on its own, so one call can trigger more than one network
		// when several flags are 1.
		if (Instance != null && DataManager.Instance.IsAdsPurchased == 0) {
			// display chartBoost
			if (WebManager.Instance.CurrentGameData.Chartboost == 1) {
				Debug.Log ("------ Chartboost ----- ");
			}
			// display LeadBolt
			if (WebManager.Instance.CurrentGameData.Leadbolt == 1) {
				VedioRewardManager.Instance.DisplayNonRewardedVideo ();
			}
			// display Admob
			if (WebManager.Instance.CurrentGameData.AdmobFullScreen == 1) {
				ShowInterstitial ();
			}
		}
	}

	public void DisplayBannerAds() {
		
		Debug.Log (" Bannners ads ");
		if (DataManager.Instance.IsAdsPurchased == 0 && WebManager.Instance.CurrentGameData.AdmobBanner == 1) {
			ShowBannerAds ();
		}
	}

	public void HideBannner() {
		HideBannerAds ();
	}

	#region AdmobAds



	public void InitAdmob() {
		RequestBannerAds ();
		RequestFullScreenAds ();
	}

	private AdRequest CreateAdRequest() {
		return new AdRequest.Builder ()
			.AddKeyword ("game")
			.TagForChildDirectedTreatment (false)
			.Build ();
	}

	private void ShowInterstitial() {
		// A new interstitial is requested whether or not one was shown, so the next call uses a
		// freshly loaded ad.
		if (this.interstitial.IsLoaded ()) {
			this.interstitial.Show ();
		}
		RequestFullScreenAds ();
	}

	private void RequestFullScreenAds() {
		string fullScreenID = GetFullScreenID ();
		Debug.Log (" Full screen ID " + fullScreenID);
		// An empty ID skips creation, which leaves the previous interstitial in place.
		if (!string.IsNullOrEmpty (fullScreenID)) {
			interstitial = new InterstitialAd (fullScreenID);
			interstitial.LoadAd (CreateAdRequest ());
		}
	}

	private string GetFullScreenID() {

		return FULLSCREEN_ID_ANDROID;
	}

	private void RequestBannerAds() {


		string bannerId = GetBannerID ();
		Debug.Log ("   bannner iD  " + bannerId);
		if (!string.IsNullOrEmpty (bannerId)) {
			// The banner is loaded and then hidden straight away, so it stays invisible until
			// ShowBannerAds runs.
			bannerView = new BannerView (bannerId, AdSize.SmartBanner, AdPosition.Bottom);
			bannerView.OnAdLoaded += this.HandleOnAdLoaded;
			bannerView.LoadAd (CreateAdRequest ());
			bannerView.Hide();
		}
	}

	private string GetBannerID() {

		return BANNER_ID_ANDROID;
	}


	/// <summary>
	/// Unlike DisplayBannerAds, this skips the purchase and flag checks.
	/// </summary>
	public void ShowBannerAds() {

		bannerView.Show();
	}

	public void HideBannerAds() { bannerView.Hide(); }

	public void HandleOnAdLoaded(object sender, EventArgs args)
	{
		print ("Banner  Loaded Successfull.");
	}

	#endregion
}
