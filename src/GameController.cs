using UnityEngine;

/// <summary>
/// The start: shows the first road, then runs the tutorial the first time in game, or else goes
/// straight to Ready-Go.
/// </summary>
public class GameController : MonoBehaviour {

	public static GameController instance;
	// Nothing here moves in FixedUpdate.
	public static bool isUseFixedUpdate = false;

	public AiController aiCtrl;
	public CarController carCtrl;
	public UIController uiCtrl;
	public RoadController roadCtrl;
	public GameObject tutorial;

	void Awake() {
		instance = this;
		// Taken away before its Start, which would hide the pause button.
		if(!GameData.isFirstInGame) {
			Destroy(tutorial);
		}
	}

	void Start() {
		roadCtrl.play();
		if(GameData.isFirstInGame) {
			// Tutorial.Update ends the tutorial only in this state.
			setState(GameState.State.Tutorial);
		}
		else {
			setState(GameState.State.Prepare);
			uiCtrl.uiReadyGo.show();
			EventManager.onGameStart();
		}
	}

	void Update() {
		if(GameState.state == GameState.State.Play) {
			StatisticsSystem.onDistanceUpdate(CarController.carSpeed * Time.deltaTime);
			StatisticsSystem.onPlayTimeUpdate(Time.deltaTime);
		}
	}

	public void setState(GameState.State state) {
		GameState.state = state;
	}
}
