using UnityEngine;

/// <summary>
/// Persistent singleton holding the purchase state in PlayerPrefs.
/// </summary>
public class DataManager : MonoBehaviour {

	private static bool instanceFound = false;
	public static DataManager Instance { get; private set; }

	/// <summary>
	/// 0 means ad removal was not bought.
	/// </summary>
	public int IsAdsPurchased {
		get { return PlayerPrefs.GetInt ("IsAdsPurchased"); }
		set { PlayerPrefs.SetInt ("IsAdsPurchased", value); }
	}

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
}
