/*
 * Turns its object each frame about its local up axis, scaled by frame time.
 */
using UnityEngine;

public class CarStoreRotate : MonoBehaviour {

	public MyButton btCarStoreVirtual;
	void Start () {
	
	}
	
	void Update () {
		transform.RotateAroundLocal(Vector3.up, Time.deltaTime * 1.0f);

	}
}
