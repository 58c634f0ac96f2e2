// The host's part: builds the scenes in code, loads MainMenu and passes the player's commands on,
// one a line, running a frame after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game from text lines: each Command turns one line into a UI event or a script call,
/// then advances the stub engine.
/// </summary>
public static class Program {
	/// <summary>
	/// Reads until Console.ReadLine gives null at end of input.
	/// </summary>
	public static void Main () {
		Start ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			try {
				Command (line);
			} catch (Exception e) {
				// As Unity's console does, a script's error is reported and the game goes on.
				Console.WriteLine (e.GetType ().Name + ": " + e.Message);
			}
		}
	}

	/// <summary>
	/// LoadScene only records the name, so the Frame call is what builds MainMenu and runs its
	/// Awake and Start; tests call this as setup, which also puts back any builder a test wrapped.
	/// </summary>
	public static void Start () {
		Engine.scenes["MainMenu"] = MainMenu;
		Engine.scenes["AztekGame"] = Engine.scenes["AztekGameSnow"] = LevelScene;
		SceneManager.LoadScene ("MainMenu");
		Engine.Frame ();
	}

	public static void Command (string line) {
		// A line of fewer than two words returns before the try, so it runs no frame.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length < 2) return;
		// Find matches only active objects, so a hidden button or a terrorist of a hidden level
		// counts as missing.
		GameObject target = GameObject.Find (words[1]);
		try {
			if (words[0] == "scene" && Engine.scenes.ContainsKey (words[1])) {
				SceneManager.LoadScene (words[1]);
			} else if (words[0] == "wait") {
				// The frame count is the seconds over Engine.step, rounded, and this loop runs one
				// fewer because the finally adds the last: "wait 1" gives 10, so nine here plus
				// one. Each frame moves game time by step times Time.timeScale, so waiting while
				// paused fires no timers.
				for (int i = 1; i < Math.Round (float.Parse (words[1], CultureInfo.InvariantCulture) / Engine.step); i++) Engine.Frame ();
			} else if (target == null) {
				Console.WriteLine ("nothing named " + words[1]);
			} else if (words[0] == "click") {
				target.GetComponent<Button> ().onClick.Invoke ();
			} else if (words[0] == "enter") {
				// Calls OnTriggerEnter on every behaviour of the target that has one, passing the
				// Player-tagged object's Collider; with no Player, as in MainMenu, this throws.
				target.SendMessage ("OnTriggerEnter", GameObject.FindGameObjectWithTag ("Player").GetComponent<Collider> ());
			} else if (words[0] == "shoot") {
				// The third word is the damage; a missing one throws IndexOutOfRangeException.
				target.GetComponent<Damage> ().ApplyDamage (float.Parse (words[2], CultureInfo.InvariantCulture), new Vector3 (0, 0, 1));
			} else if (words[0] == "alert") {
				target.GetComponent<Damage> ().setAlerted ();
			}
		} finally {
			// Runs even when the command threw, so each command ends with a frame and any scene it
			// requested is built before the next line.
			Engine.Frame ();
		}
	}

	/// <summary>
	/// New objects start active and are registered in Engine.objects; passing false hides the
	/// object at once.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject (name);
		go.transform.parent = parent?.transform;
		go.SetActive (active);
		return go;
	}

	static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component, new() {
		return Make (name, parent, active).AddComponent<T> ();
	}

	static Button AddButton (string name, GameObject parent, UnityAction onClick) {
		Button button = Add<Button> (name, parent);
		button.onClick.AddListener (onClick);
		return button;
	}

	/// <summary>The store: cash, the submenus and their buttons, the lock overlays gun1 to gun7, the items.</summary>
	static void MainMenu () {
		StoreUIManager store = Add<StoreUIManager> ("Store");
		store.TotalPlayerCashTxt = Add<Text> ("CashTxt");
		store.ImageCOin = Make ("CoinImage", null, false);
		string[] menus = { "Categories", "Guns", "CashPacks" };
		// Kept in menus order, so Submenues[1] is Guns and Submenues[2] is CashPacks.
		store.Submenues = menus.Select (m => Add<CanvasGroup> (m)).ToArray ();
		foreach (string menu in menus) {
			// Each foreach pass has its own menu variable, so every button opens its own submenu.
			AddButton (menu + "Btn", null, () => store.OpenSubmenu (menu));
		}
		for (int i = 1; i <= 7; i++) {
			Make ("Lock" + i).tag = "gun" + i;
		}
		(string id, string name, int price)[] guns = {
			("mp5", "HK MP5", 100), ("ak47", "AK 47", 150), ("shotgun", "Shotgun", 200), ("m4rifle", "M4 Rifle", 250),
			("sniperrifle", "Sniper Rifle", 300), ("grenades", "Grenades", 10), ("unlock_guns", "All Guns", 500)
		};
		// Widget names are the product id plus a suffix, such as grenadesCash, so commands reach
		// an item's buttons by its id.
		store.totalPurchaseables = guns.Select (g => new Purchaseables {
			name = g.name, details = "Unlimited bullets", LocalValue = g.price, ProductID = g.id,
			nameTxt = Add<Text> (g.id + "Name", store.Submenues[1].gameObject),
			detaiksTxt = Add<Text> (g.id + "Details", store.Submenues[1].gameObject),
			localPriceTxt = Add<Text> (g.id + "Price", store.Submenues[1].gameObject),
			buyLocalBtn = Add<Button> (g.id + "Cash", store.Submenues[1].gameObject),
			buyInappBtn = Add<Button> (g.id + "Inapp", store.Submenues[1].gameObject)
		}).ToArray ();
		(string id, string name)[] packs = { ("cp_1", "1000 Cash"), ("cp_2", "5000 Cash"), ("cp_3", "10000 Cash"), ("remove_ads", "No Ads") };
		store.totalCashPacks = packs.Select (p => new CashPack {
			name = p.name, details = "One purchase", ProductID = p.id,
			nameTxt = Add<Text> (p.id + "Name", store.Submenues[2].gameObject),
			detaiksTxt = Add<Text> (p.id + "Details", store.Submenues[2].gameObject),
			buyInappBtn = Add<Button> (p.id + "Inapp", store.Submenues[2].gameObject)
		}).ToArray ();
	}

	/// <summary>AztekGame and AztekGameSnow: the HUD, panels, sound, input, guns, player and the 20 levels.</summary>
	static void LevelScene () {
		Add<GameData> ("GameData");
		Add<GameManager> ("GameManager");
		SoundController sound = Add<SoundController> ("SoundController");
		sound.music = Add<AudioSource> ("Music");
		sound.effects = Add<AudioSource> ("Effects");
		sound.inGameMusic = new AudioClip { name = "InGameMusic" };
		sound.dinoBite = new AudioClip { name = "Bite" };
		sound.gameOver = new AudioClip { name = "GameOver" };
		Add<InputControl> ("InputControl").joystick = Make ("Joystick");
		Add<GunDataManager> ("GunDataManager").weapons = Enumerable.Range (0, 8).Select (i => Make ("Weapon" + i, null, i == 0)).ToArray ();
		GameObject player = Make ("Player");
		// The enter command finds the player by this tag.
		player.tag = "Player";
		player.AddComponent<Collider> ();

		GameplayController game = Add<GameplayController> ("GameplayController");
		game.Player = player.transform;
		game.demagesound = Add<AudioSource> ("DamageSound");
		game.demagesound.clip = new AudioClip { name = "Hurt" };
		game.TargetTxt = Add<Text> ("TargetTxt");
		game.ScoreTxt = Add<Text> ("ScoreTxt");
		game.PlayerHealthBar = Add<Image> ("HealthBar");
		game.changeGun = Make ("ChangeGunPointer", null, false);
		game._tutorialPanel = Make ("TutorialPanel", null, false);
		game._levelObjectivePanel = Make ("ObjectivePanel", null, false);
		game._levelObjectivePanel.AddComponent<Animator> ();
		LevelObjective objective = game._levelObjectivePanel.AddComponent<LevelObjective> ();
		objective._panel = game._levelObjectivePanel;
		objective._objectiveTxt = Add<Text> ("ObjectiveTxt", objective._panel);
		objective._rewardTxt = Add<Text> ("RewardTxt", objective._panel);
		objective.CloseBtn = Add<Button> ("Close", objective._panel);
		game._levelComplete = Make ("LevelComplete", null, false);
		game._levelFailed = Make ("LevelFailed", null, false);
		game._levelPaused = Make ("PausePanel", null, false);
		// Hidden panels hide their buttons from Find, so "click Home" reaches the Home of
		// whichever panel is shown.
		foreach (GameObject panel in new[] { game._levelComplete, game._levelFailed, game._levelPaused }) {
			AddButton ("Home", panel, game.OnHomePressed);
			AddButton ("Replay", panel, game.OnReplayPressed);
		}
		AddButton ("Continue", game._levelComplete, game.OnContinueePressed);
		AddButton ("Pause", null, game.GamePause);
		AddButton ("Resume", game._levelPaused, game.GamePause);
		game._rateUsPanel = Make ("RateUsPanel", null, false);
		AddButton ("RateUsClose", game._rateUsPanel, game.rateUsPanel_Off);

		game.AllLevels = new GameplayController.LevelDesing[20];
		for (int i = 0; i < 20; i++) {
			GameObject level = Make ("Level" + i, null, false);
			game.AllLevels[i] = new GameplayController.LevelDesing { LevelObj = level, PlayerStartPose = Make ("Start" + i, level).transform };
			// Start poses sit 10 apart on x, so Start4 is at (40, 0, 0); the rotation (0, 1, 0, 0)
			// is a half turn about y.
			game.AllLevels[i].PlayerStartPose.position = new Vector3 (10 * i, 0, 0);
			game.AllLevels[i].PlayerStartPose.rotation = new Quaternion (0, 1, 0, 0);
			// T1 and T2 repeat in every level; Find only sees the pair under an active level
			// object.
			for (int t = 1; t <= 2; t++) {
				TerroristAI terrorist = Add<TerroristAI> ("T" + t, level);
				terrorist.transform.position = new Vector3 (10 * i + t, 0, 20);
				foreach (string part in new[] { "Head", "Body" }) {
					Damage collider = Add<Damage> ("T" + t + part, terrorist.gameObject);
					collider.gameObject.tag = part;
					collider.gameObject.AddComponent<Collider> ();
					collider._parent = terrorist;
				}
				Add<PlayerDetector> ("T" + t + "Detector", terrorist.gameObject).gameObject.AddComponent<Collider> ();
				// A child of the level rather than of the terrorist, so it can be shown after
				// TerroristAI hides the terrorist.
				terrorist.deadBody = Make ("T" + t + "Dead", level, false);
				terrorist.deadBody.AddComponent<AudioSource> ();
				terrorist.deadBody.AddComponent<TerroristDead> ().DeadSounds = new[] { new AudioClip { name = "Scream" }, new AudioClip { name = "Groan" } };
			}
		}
	}
}
