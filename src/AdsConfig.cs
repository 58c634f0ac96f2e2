/*
 * Holds static ad-network identifiers and the privacy link, and builds the list of network types
 * that NetworkFactory.Network turns into IAds objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdsConfig : MonoBehaviour {
	public static string AirpushAdID = string.Empty;
	public static string AirpushAPIKey = string.Empty;

	public static string FacebookAdID="YOUR_FACEBOOK_PLACEMENT_ID";
	public static string IronSource="YOUR_IRONSOURCE_APP_KEY";

	/// <summary>
	/// Returns a fresh list on each call, so a caller changing it affects no other caller; entries
	/// run from Facebook to Orgy.
	/// </summary>
	public static List<NetworkType> NetWorks ()
	{
		List<NetworkType> networkList = new List<NetworkType> ();
		networkList.Add (NetworkType.Facebook);
		networkList.Add (NetworkType.AppLovin);
		networkList.Add (NetworkType.UnityAd);
		networkList.Add (NetworkType.Ironsorce);
		networkList.Add (NetworkType.ChartBoost);
		networkList.Add (NetworkType.StartaApp);
		networkList.Add (NetworkType.Orgy);
		return networkList;
	}
	public static string privacyLink="https://privacy.example/policy";
}
