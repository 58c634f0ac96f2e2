using UnityEngine;

public enum GameState {
	Gameplay
}

/// <summary>
/// Keeps the level being played, its kills and the player's health, and hands them to GameplayController.
/// </summary>
public class GameManager : MonoBehaviour {
	public static GameManager instance;
	public GameState gameState;
	public Level currentLevel;
	public float playerHealth = 100;
	int targets;
	int kills;
	GameplayController gameplayController;

	void Awake () {
		instance = this;
	}

	/// <summary>The level's terrorists are the active ones, as only the chosen level object is shown.</summary>
	public void setCurrentLevel (Level level) {
		currentLevel = level;
		targets = FindObjectsOfType<TerroristAI> ().Length;
		gameplayController = FindObjectOfType<GameplayController> ();
	}

	public void terroristKilled () {
		kills++;
		gameplayController.updateTargetTxt (kills, targets);
		gameplayController.updateScoreTxt (kills * 100);
		if (kills == targets) {
			gameplayController.LevelCompleted ();
		}
	}

	public void playerHit (float damage) {
		playerHealth -= damage;
		gameplayController.SetPlayerHealth (playerHealth);
	}
}
