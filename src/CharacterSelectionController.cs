using UnityEngine;

/// <summary>
/// Component of the "Character_Selection_Screen" object.
/// </summary>
public class CharacterSelectionController : MonoBehaviour {

	/// <summary>
	/// Unlocks the mystery item, kept in PlayerPrefs.
	/// </summary>
	public void PurchaseSucess () {
		PlayerPrefs.SetInt ("MysteryItemUnlocked", 1);
	}
}
