/*
 * Runs one level of play. Awake reads the chosen level index from PlayerPrefs, unless Testing is
 * set, and looks up its data in GameData. It then shows the objective panel and activates only the
 * matching level object, moving the player to that level's start pose. Start passes the level to
 * GameManager and picks music by whether the level index is even or odd. During play, other
 * components call SetPlayerHealth, updateTargetTxt and updateScoreTxt. Low health opens the failed
 * panel, while LevelCompleted unlocks the next level, adds the reward to saved cash and opens the
 * complete panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using lansaLor;
using System;
using UnityEngine.SceneManagement;
public class GameplayController : MonoBehaviour
{
    public AudioSource demagesound;
    SoundController soundController;
    int selectedLevelNumber;
    bool ratedNow;

    public Text TargetTxt;
	public Text ScoreTxt;
	public Image PlayerHealthBar;
	public Transform Player;
	[System.Serializable]
	public class LevelDesing{
		public Transform PlayerStartPose;
		public GameObject LevelObj;
		public bool isSniperLevel;
		/// <summary>
		/// Bullet count given to the sniper weapon when this entry is the active level and GameData
		/// marks it as a sniper level.
		/// </summary>
		public int SniperBullets = 5;
	}
	/// <summary>
	/// When true, Awake keeps the SelectedLevel set in the inspector instead of the saved value.
	/// </summary>
	public bool Testing;
	private Level _selectedLevel;
	public int SelectedLevel;
	private bool canShowPauseAd = true;
	public GameObject _tutorialPanel;
	public bool isTutorial;
	public GameObject _levelObjectivePanel;
	public GameObject _levelComplete;
	public GameObject _levelFailed;
	public GameObject _levelPaused;
	public GameObject _rateUsPanel;
    public GameObject changeGun;
	private bool gamePaused = false;
	/// <summary>
	/// Indexed by level number; ActivateLevel enables only the entry at SelectedLevel and disables
	/// every other one.
	/// </summary>
	public LevelDesing[] AllLevels;

	void Awake(){
       
		// Seeds the tutorial flag on first run so later reads of the key find a value.
		if ( ! PlayerPrefs.HasKey ("Tutorial")) {
			PlayerPrefs.SetString ("Tutorial", "NotDone");
		}
		if (!Testing) {
			SelectedLevel = PlayerPrefs.GetInt ("SelectedLevel");
		}
        
        // _selectedLevel is only assigned when GameData exists, and ShowLevelObjective, reached
        // through StartGame, reads it.
        if(GameData.Instance)
		    _selectedLevel = GameData.Instance.getSelectedLevel (0, SelectedLevel);

		// Called from Awake, so the level is enabled and the player placed before any Start method
		// runs.
		StartGame();

	}
    void Start()
    {
        // Read from PlayerPrefs rather than SelectedLevel, so in Testing mode this can differ from
        // the level actually shown.
        selectedLevelNumber = PlayerPrefs.GetInt("SelectedLevel");
        GameManager.instance.setCurrentLevel(_selectedLevel);

        soundController = FindObjectOfType<SoundController>();

        gamePlaySoundOnOff();

       

       

    }
    public void SetPlayerHealth(float h){
		// h is on a 0 to 100 scale; for example, h = 45 gives a bar fill of 0.45.
		float _health = h / 100;
		print (_health + "Remaining Health");
        demagesound.Play();
        if (soundController != null)
        {
            soundController.dinoBiteSoundPlay();
        }
            PlayerHealthBar.fillAmount = _health ;

		// A fill of 0.01 or less, meaning h of 1 or less, fails the level.
		if (_health <= 0.01) {
			print ("LevelFailed");
            if (soundController != null)
            {
                soundController.GameOverSound();
            }
            LevelFailed ();

	    }
    }
	public void updateTargetTxt(int t ,int totalTarget){

		TargetTxt.text = t.ToString ();
	
	}
	public void updateScoreTxt(int score){
		ScoreTxt.text = score.ToString ();
	}
	void ActivateLevel(int sLevel){
		for (int i = 0; i < AllLevels.Length; i++) {
			if (i == sLevel) {
				AllLevels [i].LevelObj.SetActive (true);
				Player.position = AllLevels [i].PlayerStartPose.transform.position;
				Player.rotation = AllLevels [i].PlayerStartPose.transform.rotation;
				// Sniper levels turn the joystick off; the flag comes from GameData for
				// SelectedLevel, not from this AllLevels entry.
				FindObjectOfType<InputControl>().enableJoystick(! GameData.Instance.getSelectedLevel(0, SelectedLevel).isSniperLevel);
				if (GameData.Instance.getSelectedLevel(0, SelectedLevel).isSniperLevel) {
					FindObjectOfType<GunDataManager>().setWeapon (7, AllLevels [i].SniperBullets);
				}
			} else {
				AllLevels [i].LevelObj.SetActive (false);
			}

		}
	}
	void StartGame(){
        
        ShowLevelObjective();
		ActivateLevel (SelectedLevel);
	}
   
	public void ShowLevelObjective(){
		_levelObjectivePanel.SetActive (true);
		_levelObjectivePanel.GetComponent<Animator> ().Play ("ObjectiveAnim");
		_levelObjectivePanel.GetComponent<LevelObjective> ().setObjectivePanel ( _selectedLevel.getObjective (), _selectedLevel.getReward ().ToString (), SelectedLevel  );
	}
	public void LevelCompleted(){
		// Unlocks only when the finished level is the highest unlocked one. For example,
		// TotalLevels 3 with SelectedLevel 2 becomes 4, capped at the mission's level count.
		if (PlayerPrefs.GetInt ("TotalLevels") - PlayerPrefs.GetInt ("SelectedLevel") == 1) {
			PlayerPrefs.SetInt ("TotalLevels", PlayerPrefs.GetInt ("TotalLevels") + 1);
			if (PlayerPrefs.GetInt ("TotalLevels") >= GameData.Instance.getSelectedMission (0).Levels.Length) {
				PlayerPrefs.SetInt ("TotalLevels", GameData.Instance.getSelectedMission (0).Levels.Length);
			}
		}
		PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") + _selectedLevel.getReward ());
        // The rate-us panel opens only after these level indices, alongside the complete panel.
        if (selectedLevelNumber == 1 || selectedLevelNumber == 4 || selectedLevelNumber == 7 || selectedLevelNumber == 9 || selectedLevelNumber == 12|| selectedLevelNumber == 15)
        {
            rateUsPanel_On();
        }
            
       
            _levelComplete.SetActive (true);
	}
	public void LevelFailed(){
		_levelFailed.SetActive (true);
	}
	public void OnHomePressed(){
		Time.timeScale = 1;
		SceneManager.LoadScene ("MainMenu");
	}
	public void OnReplayPressed(){
		Time.timeScale = 1;
		SceneManager.LoadScene ("AztekGame");
	}
	public void OnContinueePressed(){
		// Advances the saved level and wraps to 0 once it reaches TotalLevels. For example, with
		// TotalLevels 5, level 4 becomes 5 and then 0.
		PlayerPrefs.SetInt ("SelectedLevel", PlayerPrefs.GetInt ("SelectedLevel") + 1);
		if (PlayerPrefs.GetInt ("SelectedLevel") >= PlayerPrefs.GetInt ("TotalLevels")) {
			PlayerPrefs.SetInt ("SelectedLevel", 0);
		}
        selectedLevelNumber = PlayerPrefs.GetInt("SelectedLevel");

       

        // Even indices load AztekGame and odd indices load AztekGameSnow; indices of 20 or more
        // match neither branch.
        if (selectedLevelNumber == 0 || selectedLevelNumber == 2 || selectedLevelNumber == 4 || selectedLevelNumber == 6 || selectedLevelNumber == 8 ||
        selectedLevelNumber == 10 || selectedLevelNumber == 12 || selectedLevelNumber == 14 || selectedLevelNumber == 16 || selectedLevelNumber == 18)
        {
            SceneManager.LoadScene("AztekGame");
        }
        else if (selectedLevelNumber == 1 || selectedLevelNumber == 3 || selectedLevelNumber == 5 || selectedLevelNumber == 7 || selectedLevelNumber == 9 ||
                  selectedLevelNumber == 11 || selectedLevelNumber == 13 || selectedLevelNumber == 15 || selectedLevelNumber == 17 || selectedLevelNumber == 19)
        {
            SceneManager.LoadScene("AztekGameSnow");
        }

        gamePlaySoundOnOff();
    }
	public void GamePause(){
		// One button both pauses and resumes by flipping this flag.
		gamePaused = !gamePaused;
		if (gamePaused) {
			_levelPaused.SetActive (true);
            // canShowPauseAd allows one ad per pause and is reset when play resumes.
            if (canShowPauseAd)
            {
                Monotization.ShowAds(true);
                canShowPauseAd = false;
            }
			// A timeScale of 0 freezes time-based updates; home and replay set it back to 1 before
			// loading a scene.
			Time.timeScale = 0;
		} else {
			_levelPaused.SetActive (false);
		    Monotization.LoadAds();
            canShowPauseAd = true;
            Time.timeScale = 1;
			GameManager.instance.gameState = GameState.Gameplay;
		}
	}
	void ShowTutorial(){
		_tutorialPanel.SetActive (true);
	}
    public void rateUsPanel_On()
    {
        _rateUsPanel.SetActive (true);
        
    }
    public void rateUsPanel_Off()
    {
        _rateUsPanel.SetActive(false);
    }
    /// <summary>
    /// WaitForSeconds counts scaled time, so the five-second display also stops while the game is
    /// paused.
    /// </summary>
    IEnumerator enableDisableGunPointer()
    {
        changeGun.SetActive(true);
        yield return new WaitForSeconds (5f);
        changeGun.SetActive(false);
    }
    public void callingOfCoroutine()
    {
        StartCoroutine(enableDisableGunPointer());
    }

    
    public void gamePlaySoundOnOff()
    {
        // Re-reads the saved level so the choice also reflects a level just advanced by
        // OnContinueePressed.
        selectedLevelNumber = PlayerPrefs.GetInt("SelectedLevel");


        // Even levels restart the in-game music, while odd levels only stop the current music.
        if (selectedLevelNumber == 0 || selectedLevelNumber == 2 || selectedLevelNumber == 4 || selectedLevelNumber == 6 || selectedLevelNumber == 8 ||
        selectedLevelNumber == 10 || selectedLevelNumber == 12 || selectedLevelNumber == 14 || selectedLevelNumber == 16 || selectedLevelNumber == 18)
        {
            if (soundController != null)
            {
                soundController.StopMusicPlay();
                soundController.InGamePlay();
            }
        }
        if (selectedLevelNumber == 1 || selectedLevelNumber == 3 || selectedLevelNumber == 5 || selectedLevelNumber == 7 || selectedLevelNumber == 9 ||
                  selectedLevelNumber == 11 || selectedLevelNumber == 13 || selectedLevelNumber == 15 || selectedLevelNumber == 17 || selectedLevelNumber == 19)
        {
            if (soundController != null)
            {
                soundController.StopMusicPlay();
            }
        }
    }


}
