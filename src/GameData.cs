/*
 * Holds the level table, one mission of 20 levels each with objective text, cash reward and a
 * sniper flag, and publishes it through the static Instance once Awake runs. Callers read a level
 * by mission and level index; neither index is range-checked, so a bad one throws
 * IndexOutOfRangeException. Awake also seeds the unlocked-level count in PlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class Level {
	public string objective;
	public int reward;
	public bool isSniperLevel;

	public Level (string objective, int reward, bool isSniperLevel) {
		this.objective = objective;
		this.reward = reward;
		this.isSniperLevel = isSniperLevel;
	}

	public string getObjective () {
		return objective;
	}

	public int getReward () {
		return reward;
	}
}

[System.Serializable]
public class Mission {
	public Level[] Levels;
}

public class GameData : MonoBehaviour {
	/// <summary>
	/// Set by each GameData that wakes, so after a scene load it points to the new scene's object.
	/// </summary>
	public static GameData Instance;

	// Levels 0 to 19 are played in the AztekGame scene when even and in AztekGameSnow when odd.
	public Mission[] Missions = {
		new Mission { Levels = new Level[] {
			new Level ("Eliminate the two terrorists at the temple gate", 100, false),
			new Level ("Clear the snowy pass of terrorists", 120, false),
			new Level ("Take out the guards of the pyramid", 140, false),
			new Level ("Stop the terrorists at the frozen bridge", 160, false),
			new Level ("Snipe the lookouts from the ridge", 200, true),
			new Level ("Free the hostages in the ice cave", 220, false),
			new Level ("Defend the altar from the terrorists", 240, false),
			new Level ("Hunt down the patrol in the blizzard", 260, false),
			new Level ("Clear the jungle ruins", 280, false),
			new Level ("Snipe the leaders at the snow camp", 320, true),
			new Level ("Retake the sun temple", 340, false),
			new Level ("Ambush the convoy on the glacier", 360, false),
			new Level ("Sweep the sacred courtyard", 380, false),
			new Level ("Break the siege of the mountain hut", 400, false),
			new Level ("Snipe the guards on the temple steps", 440, true),
			new Level ("Rescue the scout lost in the storm", 460, false),
			new Level ("Destroy the hideout under the pyramid", 480, false),
			new Level ("Clear the frozen lake camp", 500, false),
			new Level ("Hold the jungle bridge", 520, false),
			new Level ("Snipe the last commanders on the peak", 600, true)
		} }
	};

	void Awake () {
		Instance = this;
		// Only LevelCompleted raises TotalLevels, so the first level starts unlocked here.
		if (!PlayerPrefs.HasKey ("TotalLevels")) {
			// Only a missing key is seeded, so a TotalLevels set before the scene loads, as the
			// tests do, is kept.
			PlayerPrefs.SetInt ("TotalLevels", 1);
		}
	}

	/// <summary>
	/// For example (0, 4) gives the first sniper level, worth 200; the sniper levels are 4, 9, 14
	/// and 19.
	/// </summary>
	public Level getSelectedLevel (int mission, int level) {
		return Missions [mission].Levels [level];
	}

	public Mission getSelectedMission (int mission) {
		return Missions [mission];
	}
}
