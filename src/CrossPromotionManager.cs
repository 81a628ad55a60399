/*
 * Fetches cross-promotion data and images for one game and keeps them for other code to read.
 * Start keeps a single persistent instance, creates an empty info object and placeholder textures,
 * then runs LoadXML. LoadXML requests the XML for GameID and deserializes it into
 * crossPromotionInfo. Only if that request succeeds does it start three coroutines, which build
 * each image URL from the base address plus a relative path in the XML and load the result into
 * the portrait, landscape and small textures. Until those downloads finish, readers see the
 * placeholder textures.
 */
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;

using System.IO;
using UnityEngine;
using System.Collections.Generic;

public class CrossPromotionManager : MonoBehaviour {

	 /// <summary>
	 /// GameID is appended as is, so a GameID of 12 ends the query with gameId=12.
	 /// </summary>
	 private string XML_URL = "http://promo-server.example/GetCrossPromoAdsForGame.aspx?gameId=";
	// GameID
	public int GameID;
	// object for Cross Promoation
	public CrossPromotionInfo crossPromotionInfo;

	private static bool instanceFound = false;
	public static CrossPromotionManager Instance { get; private set; }

	public Texture2D FullScreenProtraitTexture { get; set; }
	public Texture2D FullScreenLandscapeTexture { get; set; }
	public Texture2D SmallPromoTexture { get; set; }

	/// <summary>
	/// The singleton is assigned in Start rather than Awake, so Instance stays null while other
	/// objects run their Awake.
	/// </summary>
	void Start () {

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
		Init ();
		// load the XML
		StartCoroutine ("LoadXML");
	}

	void Update () {
	
	}

	// Init freacross PRomotion
	void Init() {
		crossPromotionInfo = new CrossPromotionInfo ();
		// These 10x10 textures are placeholders, and LoadImageIntoTexture replaces their contents
		// and size with the downloaded image.
		FullScreenProtraitTexture = new Texture2D (10, 10, TextureFormat.DXT1, false);
		FullScreenLandscapeTexture = new Texture2D (10, 10, TextureFormat.DXT1, false);
		SmallPromoTexture = new Texture2D (10, 10, TextureFormat.DXT1, false);
	}

	/// <summary>
	/// Load the XML form server
	/// </summary>
	/// <returns>The XML.</returns>
	public IEnumerator LoadXML() {
		// GameID is read at request time, so it must be set before Start runs.
		WWW www = new WWW (XML_URL + GameID);
		yield return www;
		// On a request error, crossPromotionInfo keeps the empty object from Init and no image
		// download starts.
		if (string.IsNullOrEmpty (www.error)) {
			DeserializeXML (www.text);
		}
		StopCoroutine ("LoadXML");
		Debug.Log (www.text);
		if (string.IsNullOrEmpty (www.error)) {
			StartCoroutine ("ShowLandscapeCrossPromo");
			StartCoroutine ("ShowProtriatCrossPromo");
			StartCoroutine ("ShowSmallCrossPromo");
		
		}
	}

	/// <summary>
	/// Deserializes the XM.
	/// </summary>
	public void DeserializeXML(string xmlData) {
		// Empty text leaves the current info untouched.
		if (!string.IsNullOrEmpty (xmlData)) {
			XmlSerializer xmlSerializer = new XmlSerializer (typeof(CrossPromotionInfo));
			XmlReaderSettings readerSettings = new XmlReaderSettings ();
			// A null resolver keeps the reader from fetching external resources that the XML
			// refers to.
			readerSettings.XmlResolver = null;
			using (XmlReader reader = XmlReader.Create (new StringReader (xmlData), readerSettings)) {
				// XmlSerializer maps elements by name, so the XML root and child elements must
				// match CrossPromotionInfo and its property names.
				crossPromotionInfo = xmlSerializer.Deserialize (reader) as CrossPromotionInfo;
			}

			Debug.Log (crossPromotionInfo.ID + " " + crossPromotionInfo.AdName + "   " + crossPromotionInfo.ProtraitImagePath + "  " + crossPromotionInfo.SmallImagePath + "   " + crossPromotionInfo.URL);
		}
	}

	/// <summary>
	/// Gets the protriat image path.
	/// </summary>
	/// <returns>The protriat image path.</returns>
	public string GetProtriatImagePath() {
		if (crossPromotionInfo != null) {
			// The relative path is appended to the base address, so a null path gives only the
			// base address, since string concatenation treats null as empty.
			return "http://promo-server.example/" + crossPromotionInfo.ProtraitImagePath;
		}
		return string.Empty;
	}
	public string GetLandScapeImagePath() {
		if (crossPromotionInfo != null) {
			return "http://promo-server.example/" + crossPromotionInfo.LandscapeImagePath;
		}
		return string.Empty;
	}
	public string GetSmallPromoImagePath() {
		if (crossPromotionInfo != null) {
			return "http://promo-server.example/" + crossPromotionInfo.SmallImagePath;
		}
		return string.Empty;
	}

	/// <summary>
	/// Shows the protriat image cross promo.
	/// </summary>
	/// <returns>The protriat image cross promo.</returns>
	private IEnumerator ShowProtriatCrossPromo() {
		WWW www = new WWW(GetProtriatImagePath());
		// The yield waits for the whole download, so the body runs once and isDone is true
		// afterwards.
		while (!www.isDone)
		{
			yield return www;
			www.LoadImageIntoTexture(FullScreenProtraitTexture);
		}
		StopCoroutine ("ShowProtriatCrossPromo");
	}

	/// <summary>
	/// Shows the landscape cross promo.
	/// </summary>
	/// <returns>The landscape cross promo.</returns>
	private IEnumerator ShowLandscapeCrossPromo () {
		WWW www = new WWW(GetLandScapeImagePath());
		// The download and texture load work the same way as in the portrait coroutine.
		while (!www.isDone)
		{
			yield return www;
			www.LoadImageIntoTexture(FullScreenLandscapeTexture);
		}
		StopCoroutine ("ShowLandscapeCrossPromo");
	}

	/// <summary>
	/// Shows the small cross promo.
	/// </summary>
	/// <returns>The small cross promo.</returns>
	private IEnumerator ShowSmallCrossPromo() {
		WWW www = new WWW(GetSmallPromoImagePath());
		// The download and texture load work the same way as in the portrait coroutine.
		while (!www.isDone)
		{
			yield return www;
			www.LoadImageIntoTexture(SmallPromoTexture);
		}
		StopCoroutine ("ShowFullScreenCrossPromo");
	}
}
