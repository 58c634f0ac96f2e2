/*
 * xUnit tests play the example through Program.Command and check what the stub engine holds or
 * prints: active objects found by name, Text and Image values, PlayerPrefs, Time.timeScale and
 * captured Console lines. The constructor resets the static state the tests share and reloads
 * MainMenu, which also clears the previous test's objects and timers; tests run one at a time
 * because of that shared state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test plays the example's scenes through its commands, from a first run of the game.</summary>
public class GameTests {
	readonly StringWriter output = new StringWriter ();

	public GameTests () {
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Billing.paid = false;
		Console.SetOut (output);
		Program.Start ();
	}

	static void Play (params string[] commands) {
		foreach (string command in commands) Program.Command (command);
	}

	/// <summary>
	/// Find skips inactive objects, so a child of a hidden panel or level also counts as not shown.
	/// </summary>
	static bool Shown (string name) {
		return GameObject.Find (name) != null;
	}

	static string TextOf (string name) {
		return GameObject.Find (name).GetComponent<Text> ().text;
	}

	static float HealthBar () {
		return GameObject.Find ("HealthBar").GetComponent<Image> ().fillAmount;
	}

	string[] Printed (string start) {
		return output.ToString ().Split (Environment.NewLine).Where (l => l.StartsWith (start)).ToArray ();
	}

	/// <summary>Loads the level scene with the inspector values that change sets on the built scene.</summary>
	static void LevelWith (Action<GameplayController> change) {
		// The change runs after the builder but inside the same load, before Awake and Start, so
		// GameplayController starts with the changed values; the next test's Program.Start
		// restores the builder.
		Action build = Engine.scenes["AztekGame"];
		Engine.scenes["AztekGame"] = () => {
			build ();
			change (UnityEngine.Object.FindObjectOfType<GameplayController> ());
		};
		Play ("scene AztekGame");
	}

	static void CompleteLevel () {
		// One shot at each head of the first level; the tests expect a head shot of 1 to kill.
		Play ("scene AztekGame", "click Close", "shoot T1Head 1", "shoot T2Head 1");
	}

	static void CompleteLevel (int level, int unlocked) {
		// Both are set before the scene loads, and GameData keeps an existing TotalLevels.
		PlayerPrefs.SetInt ("SelectedLevel", level);
		PlayerPrefs.SetInt ("TotalLevels", unlocked);
		CompleteLevel ();
	}

	[Fact]
	public void StartingASniperLevelShowsItAndSetsTheSniper () {
		PlayerPrefs.SetInt ("SelectedLevel", 4);
		Play ("scene AztekGame");
		Assert.True (Shown ("Level4"));
		Assert.False (Shown ("Level0"));
		Assert.Equal (GameObject.Find ("Start4").transform.position, GameObject.Find ("Player").transform.position);
		Assert.Equal ("Snipe the lookouts from the ridge", TextOf ("ObjectiveTxt"));
		Assert.Equal ("200", TextOf ("RewardTxt"));
		Assert.Single (Printed ("Music plays InGameMusic"));
		Assert.False (Shown ("Joystick"));
		Assert.True (Shown ("Weapon7"));
		Assert.Equal (5, UnityEngine.Object.FindObjectOfType<GunDataManager> ().bullets);
	}

	[Fact]
	public void TestingKeepsTheInspectorLevelAndAnOddSavedLevelPlaysNoMusic () {
		PlayerPrefs.SetInt ("SelectedLevel", 1);
		LevelWith (game => {
			game.Testing = true;
			game.SelectedLevel = 3;
		});
		Assert.True (Shown ("Level3"));
		Assert.True (Shown ("Joystick"));
		Assert.True (Shown ("Weapon0"));
		// Level 3 shows from the inspector value, yet with level 1 saved no music line is printed.
		Assert.Empty (Printed ("Music plays"));
	}

	[Fact]
	public void ALevelIndexOutsideTheLevelObjectsHidesEveryLevel () {
		LevelWith (game => {
			game.Testing = true;
			game.SelectedLevel = 5;
			// Five entries make index 5 one past the end; all are shown first, so the check sees
			// each hidden again.
			game.AllLevels = game.AllLevels.Take (5).ToArray ();
			foreach (GameplayController.LevelDesing level in game.AllLevels) level.LevelObj.SetActive (true);
		});
		Assert.All (Enumerable.Range (0, 5), i => Assert.False (Shown ("Level" + i)));
		Assert.Equal (new Vector3 (), GameObject.Find ("Player").transform.position);
	}

	[Fact]
	public void ClosingTheObjectiveShowsTheGunPointerForFiveSecondsOfGameTime () {
		Play ("scene AztekGame", "click Close");
		Assert.False (Shown ("ObjectivePanel"));
		Assert.True (Shown ("ChangeGunPointer"));
		// The first wait 5 comes while paused, when frames add no scaled time, so the pointer
		// outlasts it and goes during the second.
		Play ("click Pause", "wait 5", "click Resume");
		Assert.True (Shown ("ChangeGunPointer"));
		Play ("wait 5");
		Assert.False (Shown ("ChangeGunPointer"));
	}

	[Fact]
	public void AnAlertedTerroristHitsThePlayerOnceAnInterval () {
		Play ("scene AztekGame", "click Close", "enter T1Detector", "enter T1Detector", "wait 1");
		// The expected 0.9 is one hit of 10: from the first enter T1 counts 1.2 s, as a second
		// enter only sets the same flag. Then T2 counts 1.1 s and T1 1.3 s with its 0.2 left over,
		// one hit each, so 70.
		Assert.Equal (0.9f, HealthBar ());
		Play ("alert T2Head", "wait 1");
		Assert.Equal (0.7f, HealthBar ());
	}

	[Fact]
	public void ThePlayerFailsTheLevelAtOneHealthOrLess () {
		Play ("scene AztekGame", "click Close");
		TerroristAI terrorist = UnityEngine.Object.FindObjectOfType<TerroristAI> ();
		terrorist.hitDamage = 98;
		Play ("alert T1Head", "wait 1");
		// One hit of 98 leaves 2 health, a bar of 0.02 and no failure; the next hit of 1 leaves 1,
		// where the level fails.
		Assert.Equal (0.02f, HealthBar ());
		Assert.False (Shown ("LevelFailed"));
		Assert.Single (Printed ("DamageSound plays Hurt"));
		Assert.Single (Printed ("Effects plays Bite"));
		terrorist.hitDamage = 1;
		Play ("wait 1");
		Assert.True (Shown ("LevelFailed"));
		Assert.Single (Printed ("Effects plays GameOver"));
	}

	[Fact]
	public void ShotTerroristsDieAndTheLastCompletesTheLevel () {
		Play ("scene AztekGame", "click Close");
		Vector3 place = GameObject.Find ("T1").transform.position;
		Play ("shoot T1Head 1");
		Assert.False (Shown ("T1"));
		Assert.Equal (place, GameObject.Find ("T1Dead").transform.position);
		Assert.Single (Printed ("T1Dead plays "));
		Assert.Equal ("1", TextOf ("TargetTxt"));
		Assert.Equal ("100", TextOf ("ScoreTxt"));
		Play ("shoot T2Body 60", "wait 3");
		// 60 on the body leaves T2 at 40, and within the 3 s wait T1's dead body is gone.
		Assert.False (Shown ("T1Dead"));
		Assert.True (Shown ("T2"));
		Assert.False (Shown ("LevelComplete"));
		Play ("shoot T2Body 60");
		// A second 60 takes T2 to -20, the last kill, so the score is 200.
		Assert.Equal ("200", TextOf ("ScoreTxt"));
		Assert.True (Shown ("LevelComplete"));
	}

	[Fact]
	public void CompletingUnlocksOnlyFromTheHighestLevelUpToTheCapAndAlwaysPays () {
		CompleteLevel (1, 2);
		// Level 1 is the highest unlocked of 2, so 3 are unlocked; cash is the 15 at start plus
		// level 1's reward of 120.
		Assert.Equal (3, PlayerPrefs.GetInt ("TotalLevels"));
		Assert.Equal (15 + 120, PlayerPrefs.GetInt ("TotalCash"));
		Play ("click RateUsClose");
		Assert.False (Shown ("RateUsPanel"));
		CompleteLevel (0, 3);
		// Level 0 is below the highest, so TotalLevels stays 3, but its reward of 100 is still
		// paid.
		Assert.Equal (3, PlayerPrefs.GetInt ("TotalLevels"));
		Assert.Equal (15 + 120 + 100, PlayerPrefs.GetInt ("TotalCash"));
		Assert.False (Shown ("RateUsPanel"));
		CompleteLevel (19, 20);
		// 20 is the cap, so the last level unlocks nothing.
		Assert.Equal (20, PlayerPrefs.GetInt ("TotalLevels"));
	}

	[Fact]
	public void HomeReplayAndContinueLoadTheirScenes () {
		CompleteLevel ();
		Play ("click Continue");
		Assert.Equal ("scene AztekGameSnow", Printed ("scene ").Last ());
		// Continue from level 0 plays level 1, an odd level, in AztekGameSnow.
		Assert.True (Shown ("Level1"));
		CompleteLevel (19, 20);
		Play ("click Continue");
		Assert.Equal (0, PlayerPrefs.GetInt ("SelectedLevel"));
		Assert.Equal ("scene AztekGame", Printed ("scene ").Last ());
		CompleteLevel (1, 20);
		Play ("click Replay");
		Assert.Equal ("scene AztekGame", Printed ("scene ").Last ());
		Play ("alert T1Head", "wait 10", "click Home");
		// Ten seconds of hits of 10 take the player to 0, so LevelFailed shows and its Home is the
		// only active one.
		Assert.Equal ("scene MainMenu", Printed ("scene ").Last ());
	}

	[Fact]
	public void PausingStopsTimeAndShowsOneAdUntilAdsAreRemoved () {
		Play ("scene AztekGame", "click Pause");
		Assert.True (Shown ("PausePanel"));
		Assert.Equal (0, Time.timeScale);
		Assert.Single (Printed ("N_"));
		Play ("click Resume", "click Pause");
		Assert.Equal ("N_FacebookAds ad shown", Printed ("N_").Last ());
		Play ("click Resume");
		Assert.False (Shown ("PausePanel"));
		Assert.Equal (1, Time.timeScale);
		PlayerPrefs.SetInt ("ShowAds", 0);
		Play ("click Pause");
		Assert.Equal (2, Printed ("N_").Length);
		Play ("click Replay");
		Assert.Equal (1, Time.timeScale);
		Play ("click Pause", "click Home");
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void OpeningTheStoreSetsTheGunsAndFadesInCategories () {
		// A first run holds 1 for each of the six single guns and 0 for UnlockAllGuns.
		Assert.Equal (new[] { 1, 1, 1, 1, 1, 1, 0 }, new[] { "MP5", "AK47", "Shotgun", "M4Rifle", "SniperRifle", "Grenades", "UnlockAllGuns" }.Select (k => PlayerPrefs.GetInt (k)));
		Assert.Equal ("15", TextOf ("CashTxt"));
		Assert.Equal (new[] { false, false, false, false, false, true, true }, Enumerable.Range (1, 7).Select (i => Shown ("Lock" + i)));
		Play ("wait 0.3");
		Assert.True (GameObject.Find ("Categories").GetComponent<CanvasGroup> ().interactable);
		Play ("click GunsBtn");
		Assert.Equal (0, GameObject.Find ("Categories").GetComponent<CanvasGroup> ().alpha);
		Play ("wait 0.3");
		Assert.True (GameObject.Find ("Guns").GetComponent<CanvasGroup> ().interactable);
		Play ("scene MainMenu");
		Assert.False (Shown ("Lock6"));
	}

	[Fact]
	public void BuyingWithCashUnlocksOnlyWhatTheCashPaysFor () {
		Play ("click grenadesCash");
		// Grenades cost 10, so 15 becomes 5.
		Assert.Equal (5, PlayerPrefs.GetInt ("TotalCash"));
		Assert.False (Shown ("Lock6"));
		Play ("click unlock_gunsCash");
		// All Guns costs 500, more than the 5 left, so nothing changes but the coin image, hidden
		// again within 2 s.
		Assert.Equal (5, PlayerPrefs.GetInt ("TotalCash"));
		Assert.Equal (0, PlayerPrefs.GetInt ("UnlockAllGuns"));
		Assert.True (Shown ("CoinImage"));
		Play ("wait 2");
		Assert.False (Shown ("CoinImage"));
	}

	[Fact]
	public void InAppItemsAreGrantedOnlyWhenTheStoreAnswersPaid () {
		Play ("click unlock_gunsInapp", "click cp_1Inapp");
		Assert.Equal (0, PlayerPrefs.GetInt ("UnlockAllGuns"));
		Assert.Equal (15, PlayerPrefs.GetInt ("TotalCash"));
		Billing.paid = true;
		Play ("click unlock_gunsInapp", "click cp_1Inapp", "click remove_adsInapp");
		Assert.Equal (1, PlayerPrefs.GetInt ("UnlockAllGuns"));
		Assert.Equal (1015, PlayerPrefs.GetInt ("TotalCash"));
		// remove_ads clears ShowAds, which Monotization.ShowAds checks first.
		Assert.Equal (0, PlayerPrefs.GetInt ("ShowAds"));
	}

	[Fact]
	public void AdNetworksComeInOrderOfPreferenceEachFromItsProvider () {
		var networks = AdsConfig.NetWorks ();
		// Clearing the returned list must leave the next call's result whole, so the order is
		// checked after the clear.
		networks.Clear ();
		Assert.Equal (new[] { NetworkType.Facebook, NetworkType.AppLovin, NetworkType.UnityAd, NetworkType.Ironsorce, NetworkType.ChartBoost, NetworkType.StartaApp, NetworkType.Orgy }, AdsConfig.NetWorks ());
		// Orgy is expected to be served by N_StartApp too.
		Assert.Equal (new[] { typeof (N_FacebookAds), typeof (N_AppLovin), typeof (N_UnityAds), typeof (N_IronSorce), typeof (N_ChartBoost), typeof (N_StartApp), typeof (N_StartApp) },
			AdsConfig.NetWorks ().Select (type => NetworkFactory.Network (type, null).GetType ()));
	}
}
