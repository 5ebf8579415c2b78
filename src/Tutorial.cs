/*
 * Runs the first-play tutorial as four steps of enter and exit animations, then hands over to the
 * normal game start. The steering and tapping steps wait for player input after their enter
 * animation, while the score and item steps wait only for the enter animation to finish. Each step
 * then plays its exit animation one second later through delayPlayExitAnimation, and setState
 * moves on when that ends. After the last step, tutorialOver waits one second, and then Update
 * starts the Prepare state, restores the pause button and destroys this object.
 */
using UnityEngine;
using System.Collections;

public class Tutorial : MonoBehaviour {

	public GameObject tutorial_1_steer;
	public GameObject tutorial_2_tap;
	public GameObject tutorial_3_score;
	public GameObject tutorial_4_item;

	private const int state_steering_1 = 1;
	private const int state_tapping_2 = 2;
	private const int state_score_3 = 3;
	private const int state_item_4 = 4;
	private const int state_tutorialOver = 5;

	public int currentState = state_steering_1;

	private bool hasUserSteer;
	private bool hasTap;

	private bool hasPlaySteerExit;
	private bool hasPlayTapExit;
	private bool hasPlayOverScoreEnter;
	private bool hasPlayScoreExit;
	private bool hasPlayOverItemEnter;
	private bool hasPlayItemExit;

	private bool isNeedOver;

	public static Tutorial instance = null;

	private MyButton btPause;
	private bool hasPlayCarEngine;

	void Start() {
		instance = this;
		btPause = GameController.instance.uiCtrl.uiPlaying.btPause;
		// The pause button is hidden for the tutorial and shown again when it ends.
		btPause.gameObject.active = false;

		setState(state_steering_1);
	}

	void Update() {

		if(!hasPlayCarEngine)
		{
			// Starts the engine sound once, on the first frame.
			AudioController.playSound(AudioName.Car_SpeedNormal);
			hasPlayCarEngine = true;
		}


		switch(currentState) {
		case state_steering_1:
			// hasUserSteer keeps the input from starting more than one delayed exit.
			if(tutorial_1_steer.animation.IsPlaying("Tutorial_1_steer_Enter")==false && hasUserSteer==false && isUserSteer()) {
				hasUserSteer = true;
				StartCoroutine("delayPlayExitAnimation", 1.0f);

			}
			if(hasPlaySteerExit && tutorial_1_steer.animation.IsPlaying("Tutorial_1_steer_Exit")==false) {
				setState(state_tapping_2);
			}
			break;
		case state_tapping_2:
			if(tutorial_2_tap.animation.IsPlaying("Tutorial_2_Tap_Enter")==false && hasTap==false && isUserTap()) {
				hasTap = true;
				StartCoroutine("delayPlayExitAnimation", 1.0f);

			}
			if(hasPlayTapExit && tutorial_2_tap.animation.IsPlaying("Tutorial_2_Tap_Exit")==false) {
				setState(state_score_3);
			}
			break;
		case state_score_3:
			if(hasPlayOverScoreEnter==false && tutorial_3_score.animation.IsPlaying("Tutorial_3_Score_Enter")==false) {
				hasPlayOverScoreEnter = true;
				StartCoroutine("delayPlayExitAnimation", 1.0f);
			}
			if(hasPlayScoreExit && tutorial_3_score.animation.IsPlaying("Tutorial_3_Score_Exit")==false) {
				setState(state_item_4);
			}
			break;
		case state_item_4:
			if(hasPlayOverItemEnter==false && tutorial_4_item.animation.IsPlaying("Tutorial_4_Item_Enter")==false) {
				hasPlayOverItemEnter = true;
				StartCoroutine("delayPlayExitAnimation", 1.0f);

			}
			if(hasPlayItemExit && tutorial_4_item.animation.IsPlaying("Tutorial_4_Item_Exit")==false) {
				setState(state_tutorialOver);
			}
			break;
		}

		// Checks for the Tutorial state, which the next lines leave by switching to Prepare.
		if(isNeedOver && GameState.state == GameState.State.Tutorial) {
			GameData.setFirstInGameToFalse();
			GameController.instance.setState(GameState.State.Prepare);
			GameController.instance.uiCtrl.uiReadyGo.show();
			EventManager.onGameStart();
			// Destroy takes effect at the end of the frame, so the lines after it still run.
			Destroy(this.gameObject);
			btPause.gameObject.active = true;
			CarController.instance.currentCar.resetState();
		}
	}

	private void setState(int state) {
		currentState = state;
		switch(state) {
		case state_steering_1:
			tutorial_1_steer.animation.Play("Tutorial_1_steer_Enter");
			break;
		case state_tapping_2:
			tutorial_2_tap.animation.Play("Tutorial_2_Tap_Enter");
			break;
		case state_score_3:
			tutorial_3_score.animation.Play("Tutorial_3_Score_Enter");
			break;
		case state_item_4:
			tutorial_4_item.animation.Play("Tutorial_4_Item_Enter");
			break;
		case state_tutorialOver:

			StartCoroutine("tutorialOver");
			break;
		}
	}

	private IEnumerator delayPlayExitAnimation(float delayTime) {
		yield return new WaitForSeconds(delayTime);
		// currentState is read when the delay ends, so the exit that plays belongs to the step
		// active at that moment.
		switch(currentState) {
		case state_steering_1:
			tutorial_1_steer.animation.Play("Tutorial_1_steer_Exit");
			hasPlaySteerExit = true;
			break;
		case state_tapping_2:
			tutorial_2_tap.animation.Play("Tutorial_2_Tap_Exit");
			hasPlayTapExit = true;
			break;
		case state_score_3:
			tutorial_3_score.animation.Play("Tutorial_3_Score_Exit");
			hasPlayScoreExit = true;
			break;
		case state_item_4:
			tutorial_4_item.animation.Play("Tutorial_4_Item_Exit");
			hasPlayItemExit = true;
			break;
		}
	}

	private IEnumerator tutorialOver() {
		yield return new WaitForSeconds(1.0f);
		// Update does the hand-over on a later frame once this flag is set.
		isNeedOver = true;
	}

	private bool isUserSteer() {
		if(Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.A)) {
			return true;
		}

		// Tilting the device past 0.2 on its y axis also counts as steering.
		if(Mathf.Abs(Input.acceleration.y) > 0.2f) {
			return true;
		}

		return false;
	}

	private bool isUserTap() {
		// A held W key or any touch counts, so unlike the steering keys this is not limited to the
		// frame of the press.
		if(Input.GetKey(KeyCode.W)) {
			return true;
		}

		if(Input.touchCount > 0) {
			return true;
		}
		return false;
	}


}
