using System.Collections;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Persistent singleton holding the server settings of the game GameID.
/// </summary>
public class WebManager : MonoBehaviour {

	private string XML_URL = "http://promo-server.example/GetGameData.aspx?gameId=";
	// GameID
	public int GameID;

	private static bool instanceFound = false;
	public static WebManager Instance { get; private set; }

	public GameData CurrentGameData { get; set; }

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
		CurrentGameData = new GameData ();
	}

	void Start () {
		StartCoroutine ("LoadGameData");
	}

	/// <summary>
	/// Replaces CurrentGameData with the server's answer; on an error it stays as it is.
	/// </summary>
	public IEnumerator LoadGameData () {
		WWW www = new WWW (XML_URL + GameID);
		yield return www;
		if (string.IsNullOrEmpty (www.error)) {
			XmlSerializer xmlSerializer = new XmlSerializer (typeof(GameData));
			CurrentGameData = xmlSerializer.Deserialize (new StringReader (www.text)) as GameData;
		}
	}
}
