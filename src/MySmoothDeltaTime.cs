using UnityEngine;

/// <summary>
/// The frame time averaged over the last frames, so that a single slow frame does not make the
/// road jump.
/// </summary>
public class MySmoothDeltaTime : MonoBehaviour {

	private const int frameCount = 8;

	public static float deltaTime;

	private float[] frameTimes = new float[frameCount];
	private int countFrames;

	void Update() {
		frameTimes[countFrames % frameCount] = Time.deltaTime;
		countFrames++;

		float sum = 0;
		for(int i=0; i<frameCount; i++) {
			sum += frameTimes[i];
		}
		deltaTime = sum / (countFrames < frameCount ? countFrames : frameCount);
	}

	/// <summary>
	/// How far what lies on the road comes toward the car this frame: nothing in UI or Pause.
	/// </summary>
	public static float roadMove() {
		if(GameState.state == GameState.State.UI || GameState.state == GameState.State.Pause
		   || GameController.isUseFixedUpdate) {
			return 0;
		}
		return CarController.carSpeed * deltaTime;
	}
}
