using UnityEngine;

/// <summary>
/// The Ready-Go panel: once its animation ends it turns off and the game goes to Play.
/// </summary>
public class UIReadyGo : MonoBehaviour {

	void Update() {
		if(!animation.isPlaying) {
			gameObject.SetActiveRecursively(false);
			GameController.instance.setState(GameState.State.Play);
		}
	}

	public void show() {
		gameObject.SetActiveRecursively(true);
		animation.Play();
	}
}
