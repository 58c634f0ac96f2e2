// Stand-ins for the ad networks' SDKs: nothing is fetched; a network holds one ad after LoadAd and
// shows it once, printing a line that names it.
using UnityEngine;

public class AdNetwork : IAds {
	bool loaded;

	public void LoadAd () {
		loaded = true;
	}

	public bool ShowAd () {
		if (!loaded) return false;
		loaded = false;
		MonoBehaviour.print (GetType ().Name + " ad shown");
		return true;
	}
}

public class N_ChartBoost : AdNetwork {
	static N_ChartBoost instance = new N_ChartBoost ();
	public static N_ChartBoost Instance () { return instance; }
}

public class N_UnityAds : AdNetwork {
	static N_UnityAds instance = new N_UnityAds ();
	public static N_UnityAds Instance () { return instance; }
}

public class N_FacebookAds : AdNetwork {
	static N_FacebookAds instance = new N_FacebookAds ();
	public static N_FacebookAds Instance (GameObject gameObject) { return instance; }
}

public class N_StartApp : AdNetwork {
	static N_StartApp instance = new N_StartApp ();
	public static N_StartApp Instance () { return instance; }
}

public class N_AppLovin : AdNetwork {
	static N_AppLovin instance = new N_AppLovin ();
	public static N_AppLovin Instance () { return instance; }
}

public class N_IronSorce : AdNetwork {
	static N_IronSorce instance = new N_IronSorce ();
	public static N_IronSorce Instance () { return instance; }
}
