using UnityEngine;

public class CarController : MonoBehaviour {

	private const float startSpeed = 30.0f;
	private const float shiftUpSpeed = 2.0f;

	public static float carSpeed;
	public static CarController instance;

	public Car currentCar;

	private float levelSpeed;

	void Awake() {
		instance = this;
		levelSpeed = carSpeed = startSpeed;
	}

	// Each new level raises the speed a step.
	public void shiftUp() {
		levelSpeed += shiftUpSpeed;
		carSpeed = levelSpeed;
	}

	// A speed zone sets the car faster or slower than its level's speed; 1 puts it back.
	public void setSpeedRate(float rate) {
		carSpeed = levelSpeed * rate;
	}
}
