using UnityEngine;

public class Car : MonoBehaviour {

	// Back in the middle lane.
	public void resetState() {
		Vector3 pos = transform.position;
		transform.position = new Vector3(Lane.convertToXpos(Lane.Middle), pos.y, pos.z);
	}
}
