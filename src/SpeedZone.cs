using UnityEngine;

/// <summary>
/// Accelerate or Decelerate zone in one lane: while the car is in it, the car goes faster or
/// slower than its level's speed.
/// </summary>
public class SpeedZone : RoadEx {

	private const float accelerateRate = 1.5f;
	private const float decelerateRate = 0.6f;

	void Start() {
		gameObject.SetActiveRecursively(false);
	}

	void Update() {
		transform.position += new Vector3(0, 0, -MySmoothDeltaTime.roadMove());

		if(isCarIn()) {
			carCtrl.setSpeedRate(roadex_Type == RoadEx_Type.Accelerate ? accelerateRate : decelerateRate);
		}
		else {
			carCtrl.setSpeedRate(1);
		}

		// Hides once its far end has passed bottom.
		if(transform.position.z + length*0.5f < RoadController.bottom) {
			hide();
		}
	}

	public override bool show(Vector3 startPos) {
		if(base.show(startPos) == false) {
			return false;
		}

		laneType = Random.Range(0, 3);
		// Centred so that its near end sits at startPos.z.
		transform.position = new Vector3(Lane.convertToXpos(laneType), 0, startPos.z + length*0.5f);
		return true;
	}

	public override bool hide() {
		if(base.hide() == false) {
			return false;
		}
		carCtrl.setSpeedRate(1);
		return true;
	}
}
