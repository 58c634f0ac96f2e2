/*
 * Fills the objective panel with the level's objective and reward text. Closing it hides the panel
 * and starts GameplayController's five-second gun-change pointer.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelObjective : MonoBehaviour {
	public GameObject _panel;
	public Text _objectiveTxt;
	public Text _rewardTxt;
	public UnityEngine.UI.Button CloseBtn;
    GameplayController gamePlayController;

    void Start()
    {
        gamePlayController = FindObjectOfType<GameplayController>();
    }
	public void setObjectivePanel(string obj, string reward, int levelNo ){
		_objectiveTxt.text = obj;
		_rewardTxt.text = reward;
	}
	void OnEnable(){
		// Clearing the listeners first stops repeated enables from adding duplicate close
		// handlers.
		CloseBtn.onClick.RemoveAllListeners ();
		CloseBtn.onClick.AddListener (() => {
			ClosingPanel ();
		});
	}
	void ClosingPanel(){
		gameObject.SetActive (false);
        gamePlayController.callingOfCoroutine();
	}



    


}
