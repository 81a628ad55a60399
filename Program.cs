// The start: plays Unity's part for the scripts, and no more. It starts the promo server's
// stand-in, builds the scene, runs frames until the loading, the game's settings and the cross
// promotion are done, then plays where the game would show ads and dialogs.
using System;
using System.Net;
using System.Net.Http;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// Builds the scene as the game's scenes hold it, and returns its loading bar.
	/// </summary>
	public static Slider BuildScene (int gameID) {
		GameObject loading = new GameObject ("Loading");
		Slider loadingBar = loading.AddComponent<Slider> ();
		loading.AddComponent<PlayTweenLoading> ().loadingBar = loadingBar;
		new GameObject ("DataManager").AddComponent<DataManager> ();
		new GameObject ("WebManager").AddComponent<WebManager> ().GameID = gameID;
		new GameObject ("CrossPromotionManager").AddComponent<CrossPromotionManager> ().GameID = gameID;
		new GameObject ("AdsManager").AddComponent<AdsManager> ();
		new GameObject ("VedioRewardManager").AddComponent<VedioRewardManager> ();
		new GameObject ("DialogManager").AddComponent<DialogManager> ();
		new GameObject ("Character_Selection_Screen").AddComponent<CharacterSelectionController> ();
		return loadingBar;
	}

	static void Main (string[] args) {
		HttpClient.DefaultProxy = new WebProxy ("http://127.0.0.1:" + PromoServer.Start ());
		BuildScene (int.Parse (args [0]));
		while (Engine.RunFrame ()) {
		}
		AdsManager.Instance.DisplayBannerAds ();
		// game over
		AdsManager.Instance.ShowFullScreenAds ();
		DialogManager.Instance.ShowDialogBoxOnGameOver ();
		AdsManager.Instance.HideBannner ();
		// second game over
		AdsManager.Instance.ShowFullScreenAds ();
		DialogManager.Instance.ShowDialogBoxOnGameOver ();
		CrossPromotionManager promo = CrossPromotionManager.Instance;
		foreach (Texture2D texture in new [] { promo.FullScreenProtraitTexture, promo.FullScreenLandscapeTexture, promo.SmallPromoTexture }) {
			Console.WriteLine ("Promo image " + texture.width + "x" + texture.height);
		}
	}
}
