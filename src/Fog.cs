using UnityEngine;

public class Fog : MonoBehaviour {

	// Seconds the fog stays before it clears by itself.
	private const float showTime = 20.0f;

	private float timeLeft;

	void Update() {
		timeLeft -= Time.deltaTime;
		if(timeLeft < 0) {
			forceHide();
		}
	}

	public void show() {
		timeLeft = showTime;
		gameObject.SetActiveRecursively(true);
	}

	public void forceHide() {
		gameObject.SetActiveRecursively(false);
	}
}
