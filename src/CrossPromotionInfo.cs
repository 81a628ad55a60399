/*
 * Holds one cross-promotion entry that XmlSerializer fills from the promotion server's XML.
 */
using UnityEngine;

public class CrossPromotionInfo {
	public int ID { get; set; }
	public string AdName { get; set; }
	public string ProtraitImagePath { get; set; }
	public string LandscapeImagePath { get; set; }
	public string SmallImagePath { get; set; }
	public string URL { get; set; }
}
