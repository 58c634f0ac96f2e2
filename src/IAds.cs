public interface IAds {
	void LoadAd ();

	/// <summary>Shows the loaded ad, if there is one, and says whether it did.</summary>
	bool ShowAd ();
}
