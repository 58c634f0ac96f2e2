// Stand-ins for the ad networks' SDKs: nothing is fetched; a network holds one ad after LoadAd and
// shows it once, printing a line that names it.
using UnityEngine;

public class AdNetwork<T> : IAds where T : new() {
	static T instance = new T ();
	bool loaded;

	public static T Instance () {
		return instance;
	}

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

public class N_ChartBoost : AdNetwork<N_ChartBoost> {
}

public class N_UnityAds : AdNetwork<N_UnityAds> {
}

public class N_FacebookAds : AdNetwork<N_FacebookAds> {
	public static N_FacebookAds Instance (GameObject gameObject) {
		return Instance ();
	}
}

public class N_StartApp : AdNetwork<N_StartApp> {
}

public class N_AppLovin : AdNetwork<N_AppLovin> {
}

public class N_IronSorce : AdNetwork<N_IronSorce> {
}
