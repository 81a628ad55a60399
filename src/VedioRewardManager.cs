using UnityEngine;

/// <summary>
/// Persistent singleton for the LeadBolt videos; the ad network is not rebuilt, so a shown video
/// is logged.
/// </summary>
public class VedioRewardManager : MonoBehaviour {

	private static bool instanceFound = false;
	public static VedioRewardManager Instance { get; private set; }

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
	}

	public void DisplayNonRewardedVideo () {
		Debug.Log ("------ LeadBolt non-rewarded video ----- ");
	}
}
