/// <summary>
/// Ad networks, listed in the order the tests expect as preference.
/// </summary>
public enum NetworkType {
	Facebook,
	AppLovin,
	UnityAd,
	Ironsorce,
	ChartBoost,
	StartaApp,
	Orgy
}
