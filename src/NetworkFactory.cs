/*
 * Maps a NetworkType to the object returned by that network class's Instance method; only Facebook
 * receives the caller's GameObject.
 */
using UnityEngine;

public class NetworkFactory {
	public static IAds Network (NetworkType type,GameObject gameObject)
	{
		if (type == NetworkType.ChartBoost) {
			return N_ChartBoost.Instance ();
		} else if (type == NetworkType.UnityAd) {
			return N_UnityAds.Instance ();
		} else if (type == NetworkType.Facebook) {
			return N_FacebookAds.Instance (gameObject);
		} else if (type == NetworkType.StartaApp) {
			return N_StartApp.Instance ();
		} else if (type == NetworkType.AppLovin) {
			return N_AppLovin.Instance ();
		} else if (type == NetworkType.Ironsorce) {
			return  N_IronSorce.Instance (  );
		}return N_StartApp.Instance ();
        
	}
}
