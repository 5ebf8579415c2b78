/*
 * Base for road extras placed on one lane. The static currentRoadEx lets only one extra be shown
 * at a time, and show and hide return false when they change nothing. isCarIn tests whether the
 * car is inside the extra's z span and in its lane.
 */
using UnityEngine;

public class RoadEx : MonoBehaviour {

	public enum RoadEx_Type {
		Accelerate = 0,
		Decelerate,
		RoadBlock,
	}

	public RoadEx_Type roadex_Type = RoadEx_Type.Accelerate;

	public CarController carCtrl;

	public float length;
	public int laneType;
	protected bool isShow;

	public static RoadEx currentRoadEx;

	public virtual bool show(Vector3 startPos) {
		
		if(isShow == true) {
			return false;
		}

		if(currentRoadEx != null) {
			return false;
		}

		gameObject.SetActiveRecursively(true);

		isShow = true;

		currentRoadEx = this;

		return true;
	}
	
	public virtual bool hide() {
		if(isShow == false) {
			return false;
		}
		gameObject.SetActiveRecursively(false);
		// Hiding any extra also clears the AI's lane limit.
		AiCreator.limitLane = -1;
		isShow = false;
		currentRoadEx = null;

		return true;
	}


	protected bool isCarIn() {

		float zpos = carCtrl.currentCar.transform.position.z;
		float xpos = carCtrl.currentCar.transform.position.x;

		bool isInSpan = zpos >= transform.position.z - length*0.5f
			&& zpos <= transform.position.z + length*0.5f;
		
		return isInSpan && Lane.isInLane(laneType, xpos);
	}
}
