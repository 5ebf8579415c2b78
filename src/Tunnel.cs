/*
 * A Road whose entrance shows the door handed over by the previous road and whose exit shows the
 * tunnel's own door. show attaches the entrance door to the first part, and switchPart hides it
 * once that part is recycled. hide raises EventManager.onExitTunnel and attaches the exit door to
 * the last part.
 */
using UnityEngine;

public class Tunnel : Road {

	private const float tunnelFrontZpos = -14.1f;
	private const float tunnelBackZpos = 14.1f;
	
	public GameObject tunneFrontlObjects;

	private GameObject[] tunnelFrontList;
	private GameObject currentTunnelFront;

	private bool isShowTunnelFront;

	void Awake() {
		// Caches the children of tunneFrontlObjects as the possible entrance doors.
		tunnelFrontList = new GameObject[tunneFrontlObjects.transform.childCount];
		for(int i=0; i<tunnelFrontList.Length; i++) {
			tunnelFrontList[i] = tunneFrontlObjects.transform.GetChild(i).gameObject;
		}
	}

	public void show(Vector3 startPos, GameObject tunnelDoor) {
		// This must be set before show, because the override places this door.
		currentTunnelFront = tunnelDoor;
		show(startPos);

		// Leaves only the given door active among the cached doors.
		hideOther(tunnelFrontList, currentTunnelFront);
	}

	public override void show(Vector3 startPos) {
		base.show(startPos);

		showTunnelFront(roadParts[firstPartIndex].transform);
		hideTunnelBack();
	}

	public override void hide() {

		EventManager.onExitTunnel();

        base.hide();
        // The part before firstPartIndex is the last in the strip; with 3 parts and firstPartIndex
        // 0, it is index 2.
        showTunnelBack(roadParts[(firstPartIndex + roadParts.Length - 1) % roadParts.Length].transform);

	}

	protected override void switchPart() {
		base.switchPart();
		if(isShowTunnelFront) {
			hideTunnelFront();
		}
	}

	private void showTunnelFront(Transform parent) {
		currentTunnelFront.SetActiveRecursively(true);
		currentTunnelFront.transform.parent = parent;
		currentTunnelFront.transform.localPosition = new Vector3(0, 0, tunnelFrontZpos);
		isShowTunnelFront = true;
	}
	
	private void hideTunnelFront() {
		currentTunnelFront.transform.parent = this.transform;
		currentTunnelFront.SetActiveRecursively(false);
		isShowTunnelFront = false;
	}

	private void showTunnelBack(Transform parent) {
		tunnelDoor.SetActiveRecursively(true);
		tunnelDoor.transform.parent = parent;
		tunnelDoor.transform.localPosition = new Vector3(0, 0, tunnelBackZpos);
        
	}

	private void hideTunnelBack() {
		tunnelDoor.transform.parent = this.transform;
		tunnelDoor.SetActiveRecursively(false);
	}

	private void hideOther(GameObject[] objectList, GameObject shownObject) {
		for(int i=0; i<objectList.Length; i++) {
			if(objectList[i] == shownObject) {
				objectList[i].SetActiveRecursively(true);
			}
			else {
				objectList[i].SetActiveRecursively(false);
			}
		}
	}
	
	
}
