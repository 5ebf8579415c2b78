using UnityEngine;

/// <summary>
/// The magnet pickup: comes toward the car with the road and goes once past the bottom.
/// </summary>
public class Magnet : MonoBehaviour {

	void Update() {
		transform.position += new Vector3(0, 0, -MySmoothDeltaTime.roadMove());
		if(transform.position.z < RoadController.bottom) {
			hide();
		}
	}

	public void show(float z) {
		transform.position = new Vector3(0, 0, z);
		gameObject.SetActiveRecursively(true);
	}

	public void hide() {
		gameObject.SetActiveRecursively(false);
	}
}
