/*
 * A road extra that closes one side lane with a block of random length, made of a front piece plus
 * a row of 5 to 20 side boxes. Start builds 20 inactive boxes per side once. show picks the side,
 * sizes and places the block, sets the AI lane limits and spawns a warning. Update scrolls the
 * block with the road and hides it once it is fully behind, which clears the AI settings and
 * removes the warning.
 */
using UnityEngine;

public class RoadBlock : RoadEx {

	private const float frontLength = 13.0f;
	
	private const float oneSideBoxLength = 3.5f;
	private const int maxSideBoxCount = 20;
	private const int minSideBoxCount = 5;

	public AiController aiCtrl;

	public GameObject[] blockList;
	public GameObject[] blockFrontList;
	public GameObject[] blockSidesList;
	public GameObject[] boxTemlateList;
	public GameObject[] sideColliderList;

	private float[] blockOffsets_X = new float[2]{ -3.8f, 5.4f };
	private int blockIndex;
	private float sidesLength;
	private int sideBoxCount;

	private GameObject[] sideBoxes_L;
	private GameObject[] sideBoxes_R;

	public GameObject warningObject_L;
	public GameObject warningObject_R;
	private GameObject warningObjectHandle;

	void Start() {

		sideBoxes_L = new GameObject[maxSideBoxCount];
		GameObject go;
		for(int i=0; i<maxSideBoxCount; i++)
		{
			go = Instantiate(boxTemlateList[0]) as GameObject;
			go.transform.parent = blockSidesList[0].transform;
			// Box i sits at local z 3.5*(i+1), so the row starts one box length out from its side
			// object.
			go.transform.localPosition = new Vector3(0, 0, oneSideBoxLength*(i+1));
			go.SetActiveRecursively(false);
			
			sideBoxes_L[i] = go;
		}


		sideBoxes_R = new GameObject[maxSideBoxCount];
		for(int i=0; i<maxSideBoxCount; i++)
		{
			go = Instantiate(boxTemlateList[1]) as GameObject;
			go.transform.parent = blockSidesList[1].transform;
			go.transform.localPosition = new Vector3(0, 0, oneSideBoxLength*(i+1));
			go.SetActiveRecursively(false);

			sideBoxes_R[i] = go;
		}

		// The block stays inactive until show is called.
		gameObject.SetActiveRecursively(false);
	}

	void Update () {
		if(GameState.state == GameState.State.UI)
		{
			return;
		}

		if(!GameController.isUseFixedUpdate && GameState.state != GameState.State.Pause) {

			transform.position += new Vector3(0, 0, -CarController.carSpeed * MySmoothDeltaTime.deltaTime);
		}

		// The block spans its position plus or minus half its length, so this fires only after the
		// end furthest ahead has gone below bottom.
		if(transform.position.z + length*0.5f < RoadController.bottom) {
			hide();
		}
	}

	public override bool show(Vector3 startPos) {

		if(base.show(startPos) == false) {
			return false;
		}

		// Random.Range on ints excludes the upper bound, so blockIndex is 0 or 1; 0 stays
		// Lane.Left and 1 becomes Lane.Right.
		blockIndex = laneType = Random.Range(0, 2);
		if(laneType == 1)
		{
			laneType = Lane.Right;
		}
		AiCreator.limitLane = laneType;
		AiCreator.isTwoLanes = true;
			

		// Adding one to the upper bound makes 20 reachable; for example, 10 boxes give sides of 35
		// and a length of 48.
		sideBoxCount = Random.Range(minSideBoxCount, maxSideBoxCount+1);
		sidesLength = sideBoxCount * oneSideBoxLength;
		length = frontLength + sidesLength;
		
		// Centring the block at startPos.z plus half its length puts its near end exactly at
		// startPos.z.
		transform.position = new Vector3(0, 0, startPos.z + length*0.5f);

		correctBlockAxis(frontLength, sidesLength, blockIndex);
		correctSideCollider(sideColliderList[blockIndex], sidesLength);

		hideOther(blockIndex);

		// This runs after the recursive activations in base.show and hideOther, so boxes past
		// sideBoxCount end up inactive; only the chosen side's row is changed.
		if(blockIndex == 0)
		{
			
			hideOtherBoxes(sideBoxes_L, sideBoxCount);
		}
		else
		{
			hideOtherBoxes(sideBoxes_R, sideBoxCount);

		}

		if(laneType == Lane.Left)
		{

			warningObjectHandle = Instantiate(warningObject_L) as GameObject;
			warningObjectHandle.animation.Play();
		}
		else
		{

			warningObjectHandle = Instantiate(warningObject_R) as GameObject;
			warningObjectHandle.animation.Play();
		}

		aiCtrl.onRoadBlockEnter();

		return true;
	}

	public override bool hide() {

		if(base.hide() == false) {
			return false;
		}
		// base.hide has already set AiCreator.limitLane back to -1, and this clears the two-lane
		// flag that show set.
		AiCreator.isTwoLanes = false;

		aiCtrl.onRoadBlockExit();

		if(warningObjectHandle)
		{
			Destroy(warningObjectHandle);
		}

		return true;

	}



	private void correctBlockAxis(float frontLength, float sidesLength, int index) {

		// Shifts the block back by half the difference between side and front length; with sides
		// of 35 and a front of 13, it moves to local z -11.
		float move = (sidesLength-frontLength)/2;

		blockList[index].transform.localPosition = new Vector3(blockOffsets_X[index], 0, -move);

	}

	private void correctSideCollider(GameObject sideCollider, float sideLength) {

		Vector3 pos = sideCollider.transform.localPosition;
		Vector3 scale = sideCollider.transform.localScale;
		// The collider runs from local z 0 to sideLength, because it is centred at half the length
		// and its depth is scaled to the full length.
		sideCollider.transform.localPosition = new Vector3(pos.x, pos.y, sideLength/2);
		sideCollider.transform.localScale = new Vector3(scale.x, scale.y, sideLength);
	}

	private void hideOther(int index) {
		
		for(int i=0; i<blockList.Length; i++) {
			
			if(index == i) {
				blockList[i].SetActiveRecursively(true);
			}
			else {
				blockList[i].SetActiveRecursively(false);
			}
		}
	}

	private void hideOtherBoxes(GameObject[] boxes, int showCount)
	{
		for(int i=0; i<boxes.Length; i++)
		{
			if(i < showCount)
			{
				boxes[i].SetActiveRecursively(true);
			}
			else
			{
				boxes[i].SetActiveRecursively(false);
			}
		}
	}

}
