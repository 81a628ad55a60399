using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The scene, built once per test process: the managers are process-wide singletons.
/// </summary>
public class Scene {
	public readonly List<float> barValues = new List<float> ();

	public Scene () {
		GameObject loading = new GameObject ("Loading");
		Slider bar = loading.AddComponent<Slider> ();
		loading.AddComponent<PlayTweenLoading> ().loadingBar = bar;
		new GameObject ("DataManager").AddComponent<DataManager> ();
		new GameObject ("WebManager").AddComponent<WebManager> ();
		new GameObject ("AdsManager").AddComponent<AdsManager> ();
		new GameObject ("VedioRewardManager").AddComponent<VedioRewardManager> ();
		new GameObject ("DialogManager").AddComponent<DialogManager> ();
		new GameObject ("Character_Selection_Screen").AddComponent<CharacterSelectionController> ();
		while (Engine.RunFrame ()) {
			barValues.Add (bar.value);
		}
	}
}

public class SceneTests : IClassFixture<Scene> {
	readonly Scene scene;

	public SceneTests (Scene scene) { this.scene = scene; }

	/// <summary>
	/// Runs the action with the given standard input and returns what it printed.
	/// </summary>
	static string Run (Action action, string input = "") {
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

	[Fact]
	public void LoadingBarFollowsTheLoadToItsEnd () {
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
		Assert.Contains ("Open URL: https://play.google.com/", Run (dialogs.ShowDialogBoxOnGameOver, "Yes\nYes\n"));
		Assert.Equal (1, dialogs.IsReviewPlaced);
		Assert.Equal (0, dialogs.ReviewProcessCanceled);
		Assert.Equal (1, PlayerPrefs.GetInt ("MysteryItemUnlocked"));
		Assert.Equal (string.Empty, Run (dialogs.ShowDialogBoxOnGameOver, "Yes\nYes\n"));

		dialogs.IsGameOverReview = 0;
		Run (dialogs.ShowDialogBoxOnGameOver, "No\nMore levels\nSend\nClose\n");
		Assert.Equal (1, dialogs.IsReviewPlaced);
		Assert.Equal (1, dialogs.ReviewProcessCanceled);

		dialogs.IsGameOverReview = 0;
		WebManager.Instance.CurrentGameData.Islive = 0;
		Assert.Equal (string.Empty, Run (dialogs.ShowDialogBoxOnGameOver, "Yes\nYes\n"));
	}
}
