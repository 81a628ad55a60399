// Stand-in for the AdMob plug-in (GoogleMobileAds.Api), which can't run here: the ad service is
// not rebuilt. LoadAd marks an ad loaded; Show and Hide print what they show or hide.
using System;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public Builder AddKeyword (string keyword) { return this; }
			public Builder TagForChildDirectedTreatment (bool childDirected) { return this; }
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public enum AdSize { SmartBanner }

	public enum AdPosition { Bottom }

	public class BannerView {
		readonly string adUnitId;
		public event EventHandler OnAdLoaded;
		public BannerView (string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; }
		public void LoadAd (AdRequest request) { OnAdLoaded?.Invoke (this, EventArgs.Empty); }
		public void Show () { Console.WriteLine ("Banner shown: " + adUnitId); }
		public void Hide () { Console.WriteLine ("Banner hidden: " + adUnitId); }
	}

	public class InterstitialAd {
		readonly string adUnitId;
		bool loaded;
		public InterstitialAd (string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd (AdRequest request) { loaded = true; }
		public bool IsLoaded () { return loaded; }
		public void Show () { Console.WriteLine ("Interstitial shown: " + adUnitId); }
	}
}
