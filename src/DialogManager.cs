/*
 * Runs a review-request flow through NativeDialogs and keeps its progress in three PlayerPrefs
 * flags. ShowDialogBoxOnGameOver starts the flow, at most once per install, while the server's
 * Islive flag is 1. Yes leads to ReviewApp, which opens the store page, marks the review as placed
 * and grants a reward through CharacterSelectionController if that screen is found. No leads to a
 * suggestion prompt and a thank-you box, and closing the box marks the flow as placed and
 * canceled.
 */
using UnityEngine;
using System;

public class DialogManager : MonoBehaviour {


	private static bool instanceFound = false;
	public static DialogManager Instance { get; private set; }

	private string APP_URL = "https://play.google.com/store/apps/details?id=com.examplestudio.dragonhunt";


	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so all three flags read 0 on a fresh
	/// install, and the flow uses 1 to mean set.
	/// </summary>
	public int IsReviewPlaced {
		get { return PlayerPrefs.GetInt ("IsReviewPlaced"); } 
		set { PlayerPrefs.SetInt ("IsReviewPlaced" , value); }
	}
	public int ReviewProcessCanceled {
		get { return PlayerPrefs.GetInt ("ReviewProcessCanceled"); } 
		set { PlayerPrefs.SetInt ("ReviewProcessCanceled" , value); }
	}
	public int IsGameOverReview {
		get { return PlayerPrefs.GetInt ("IsGameOverReview"); } 
		set { PlayerPrefs.SetInt ("IsGameOverReview" , value); }
	}
	private string mysteryItemName = "Gun";
	void Awake() {
		if (instanceFound == true)
		{
			Destroy(gameObject);
			return;
		}
		instanceFound = true;
		DontDestroyOnLoad(this);
		if (Instance == null)
		{
			Instance = this;
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void DisplayLikeGameDialogs () {

		// Each callback compares the exact button label, so changing a label in an array also
		// means changing its comparison.
		NativeDialogs.Instance.ShowMessageBox (string.Empty, " Do you like this game ?",
			 new string [] { "Yes", "No" },
			 true,
		                                     
			 (string button) => {
			if (button.Equals ("Yes")) {
				ReviewApp("Please leave a reveiw to unlock the mystery " + mysteryItemName);
			} else if (button.Equals ("No")) {
				NativeDialogs.Instance.ShowPromptMessageBox (string.Empty, "Please send us your suggestion. ", string.Empty,
					new string[] { "Send" },
					true,
					(string prompt, string btnSend) => {
					// The typed suggestion in prompt is ignored, and the flags are set only after
					// Close is pressed.
					if (btnSend.Equals ("Send")) {
						NativeDialogs.Instance.ShowMessageBox (string.Empty, "Thanks",
							new string[] { "Close" },
							true,
							(string btnClose) => {

							if (btnClose.Equals ("Close")) {
								IsReviewPlaced = 1;
						
								ReviewProcessCanceled = 1;
							}
						});
					}
				});
			}
		}
		);
	}


	public void ReviewApp(string msg) {
		// This box's buttons are "Yes" and "NO", and the comparisons below match that spelling.
		NativeDialogs.Instance.ShowMessageBox ("Review",  msg
			,  new string[] { "Yes", "NO" },
			true,
			(string button) => {
			if(button.Equals("Yes")){
				
				Application.OpenURL (APP_URL.Trim ());
				IsReviewPlaced = 1;

				// GameObject.Find matches the exact name among active objects only, so no reward
				// is granted unless the selection screen is active.
				GameObject charSelectionScreen = GameObject.Find ("Character_Selection_Screen");
				if (charSelectionScreen != null) {
					characterSelectionController = charSelectionScreen.GetComponent<CharacterSelectionController>();
					if(characterSelectionController != null) {
						characterSelectionController.PurchaseSucess();
					}
				}

			} else if(button.Equals("NO")){

				NativeDialogs.Instance.ShowMessageBox (string.Empty, "Thanks",
					new string[] { "Close" },
					true,
					(string btnClose) => {
					
					// The flags are set for any button that closes the thank-you box.
					IsReviewPlaced = 1;
					
					ReviewProcessCanceled = 1;
				});
			}
		});
	}
	
	CharacterSelectionController characterSelectionController;
	public void ShowDialogBoxOnGameOver(){

		if (WebManager.Instance.CurrentGameData.Islive == 1 && IsGameOverReview == 0) {
			// The flag is set before the dialog appears, so dismissing it still counts as shown,
			// and the flow won't repeat while PlayerPrefs keeps the key.
			IsGameOverReview = 1;
			IsReviewPlaced = 0;
			ReviewProcessCanceled = 0;
			DisplayLikeGameDialogs ();
		}
	}
}
