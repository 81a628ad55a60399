using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The scene, built once per test process: the managers are process-wide singletons.
/// </summary>
public class Scene {
	public readonly List<float> barValues = new List<float> ();
	public readonly GameData settings;

	public Scene () {
		// Set before any WWW is made, so the requests for promo-server.example go to the local
		// listener, which answers by path.
		HttpClient.DefaultProxy = new WebProxy ("http://127.0.0.1:" + PromoServer.Start ());
		Slider bar = Program.BuildScene (1);
		// RunFrame returns false once no coroutine is left, which ends the loop when all the
		// scene's loading is finished.
		while (Engine.RunFrame ()) {
			barValues.Add (bar.value);
		}
		// Taken now because later tests replace CurrentGameData.
		settings = WebManager.Instance.CurrentGameData;
	}
}

public class SceneTests : IClassFixture<Scene> {
	readonly Scene scene;

	public SceneTests (Scene scene) { this.scene = scene; }

	/// <summary>
	/// Runs the action with the given standard input and returns what it printed.
	/// </summary>
	static string Run (Action action, string input = "") {
		// Kept so the real output is restored even if the action throws.
		TextWriter output = Console.Out;
		StringWriter printed = new StringWriter ();
		Console.SetOut (printed);
		Console.SetIn (new StringReader (input));
		try {
			action ();
		} finally {
			Console.SetOut (output);
		}
		return printed.ToString ();
	}

	/// <summary>
	/// Plays the engine's part for one coroutine that yields WWWs, and returns the last one.
	/// </summary>
	static WWW Drive (IEnumerator routine) {
		WWW www = null;
		while (routine.MoveNext ()) {
			www = (WWW) routine.Current;
			while (!www.isDone) {
				Engine.RunFrame ();
			}
		}
		return www;
	}

	[Fact]
	public void LoadingBarFollowsTheLoadToItsEnd () {
		// The bar must pass through a middle value, never go down, since sorting leaves the list
		// as it is, and end at 1.
		Assert.Contains (scene.barValues, value => value > 0 && value < 1);
		Assert.Equal (scene.barValues.OrderBy (value => value), scene.barValues);
		Assert.Equal (1f, scene.barValues.Last ());
	}

	[Fact]
	public void FullScreenAdsFollowTheFlagsUntilPurchased () {
		WebManager.Instance.CurrentGameData = new GameData { Chartboost = 1, Leadbolt = 1, AdmobFullScreen = 1 };
		DataManager.Instance.IsAdsPurchased = 0;
		string shown = Run (AdsManager.Instance.ShowFullScreenAds);
		Assert.Contains ("Chartboost", shown);
		Assert.Contains ("LeadBolt", shown);
		Assert.Contains ("Interstitial shown", shown);
		Assert.Contains ("Full screen ID", shown);
		DataManager.Instance.IsAdsPurchased = 1;
		// Once purchased, nothing at all is printed.
		Assert.Equal (string.Empty, Run (AdsManager.Instance.ShowFullScreenAds));
	}

	[Fact]
	public void BannerShowsOnlyWhileNotPurchasedAndEnabled () {
		WebManager.Instance.CurrentGameData = new GameData { AdmobBanner = 1 };
		DataManager.Instance.IsAdsPurchased = 1;
		Assert.DoesNotContain ("Banner shown", Run (AdsManager.Instance.DisplayBannerAds));
		DataManager.Instance.IsAdsPurchased = 0;
		Assert.Contains ("Banner shown", Run (AdsManager.Instance.DisplayBannerAds));
		Assert.Contains ("Banner hidden", Run (AdsManager.Instance.HideBannner));
		WebManager.Instance.CurrentGameData.AdmobBanner = 0;
		Assert.DoesNotContain ("Banner shown", Run (AdsManager.Instance.DisplayBannerAds));
	}

	[Fact]
	public void GameOverReviewRunsOnceWhileLive () {
		DialogManager dialogs = DialogManager.Instance;
		WebManager.Instance.CurrentGameData = new GameData { Islive = 1 };
		dialogs.IsGameOverReview = 0;
		PlayerPrefs.SetInt ("MysteryItemUnlocked", 0);
		// The two lines answer the two dialogs of the accepting path.
		Assert.Contains ("Open URL: https://play.google.com/", Run (dialogs.ShowDialogBoxOnGameOver, "Yes\nYes\n"));
		Assert.Equal (1, dialogs.IsReviewPlaced);
		Assert.Equal (0, dialogs.ReviewProcessCanceled);
		Assert.Equal (1, PlayerPrefs.GetInt ("MysteryItemUnlocked"));
		// With the same answers a second call shows nothing, because the review runs once.
		Assert.Equal (string.Empty, Run (dialogs.ShowDialogBoxOnGameOver, "Yes\nYes\n"));

		dialogs.IsGameOverReview = 0;
		// These four lines answer the dialogs of the refusing path.
		Run (dialogs.ShowDialogBoxOnGameOver, "No\nMore levels\nSend\nClose\n");
		Assert.Equal (1, dialogs.IsReviewPlaced);
		Assert.Equal (1, dialogs.ReviewProcessCanceled);

		dialogs.IsGameOverReview = 0;
		WebManager.Instance.CurrentGameData.Islive = 0;
		// Not live, so nothing shows even after the review flag is reset.
		Assert.Equal (string.Empty, Run (dialogs.ShowDialogBoxOnGameOver, "Yes\nYes\n"));
	}

	[Fact]
	public void GameSettingsComeFromTheServer () {
		GameData data = scene.settings;
		Assert.Equal ("Dragon Hunt", data.Name);
		// Read from the data file for game 1, GetGameData-1.xml.
		Assert.Equal (new [] { 1, 1, 1, 1, 1 }, new [] { data.Islive, data.Chartboost, data.Leadbolt, data.AdmobBanner, data.AdmobFullScreen });
	}

	[Fact]
	public void CrossPromotionHoldsTheXmlAndItsImages () {
		CrossPromotionManager promo = CrossPromotionManager.Instance;
		Assert.Equal (2, promo.crossPromotionInfo.ID);
		Assert.Equal ("Sky Racer", promo.crossPromotionInfo.AdName);
		Assert.Equal ("http://promo-server.example/skyracer-portrait.png", promo.GetProtriatImagePath ());
		Assert.Equal ("https://play.google.com/store/apps/details?id=com.examplestudio.skyracer", promo.crossPromotionInfo.URL);
		Texture2D[] textures = { promo.FullScreenProtraitTexture, promo.FullScreenLandscapeTexture, promo.SmallPromoTexture };
		// The sizes come from the PNG headers read by LoadImageIntoTexture.
		Assert.Equal (new [] { "6x9", "9x6", "3x3" }, textures.Select (texture => texture.width + "x" + texture.height));
	}

	[Fact]
	public void UnknownGameKeepsItsSettingsAndLoadsNoImage () {
		GameData data = WebManager.Instance.CurrentGameData = new GameData ();
		// Game 99 has no data file, so the server answers 404 and error is set.
		WebManager.Instance.GameID = 99;
		Assert.NotNull (Drive (WebManager.Instance.LoadGameData ()).error);
		Assert.Same (data, WebManager.Instance.CurrentGameData);

		CrossPromotionManager promo = CrossPromotionManager.Instance;
		promo.GameID = 99;
		Texture2D small = promo.SmallPromoTexture;
		Assert.NotNull (Drive (promo.LoadXML ()).error);
		// No coroutine is left after the failed load. The texture taken before it keeps the
		// 3-pixel width loaded for game 1.
		Assert.False (Engine.RunFrame ());
		Assert.Equal (3, small.width);
	}
}
