/*
 * Drives level progress for a run. It adds up travelled distance, swaps between road segments and
 * a tunnel at level boundaries, and at set distances may spawn gold, a magnet, fog and a road
 * extra. reset, called through play or retry, shuffles the road order and arms the first level's
 * triggers. LateUpdate then advances the distance and fires each trigger when its distance is
 * passed, and the hasShow flags keep each trigger to at most once until switchRoad arms it again.
 * distance, countLevel, isInTunnel and instance are static and shared.
 */
using UnityEngine;

public class RoadController : MonoBehaviour {

	public const float bottom = -10.0f;	
	public const float top = 42.0f;	
	private const float tunnelLength = 300;

	private const float goldDistanceUnit = 100;

	private const float roadExShowDistance = 200;
	public static float roadExProbability = 0.5f;
	public static float fogProbability = 0.25f;
	private float goldProbability = 0.5f;
	private float magnetProbability = 0.4f;

	private float oneLevelDistance = 1000;
	private float[] oneLevelDistanceList = new float[] {1000, 1500, 1500, 2000};

	public GameController gameCtrl;
	public RoadEx[] roadexList;
	public Fog fog;
	public Magnet magnet;
	public GoldCreater goldCreater;

	private bool hasShowGold;
	private bool hasShowRoadEx;

	private float showGoldDistance;
	private float showRoadExDistance;
	private float showFogTimeLeft;

	public static int countLevel = 1;
	public static float distance;

	public GameObject[] roadObjects;

	private int currentRoadIndex;
	private Road currentRoad;
	private int[] roadOrders;

	public GameObject tunnelObject;
	
	private float tunnelMoveDistance;
	public static bool isInTunnel;

	public static RoadController instance;

	void Awake() {
		instance = this;
	}

	void LateUpdate () {
		if(GameState.state == GameState.State.UI)
		{
			return;
		}

		// Distance does not grow during the tutorial, a crash or recovery, which also holds back
		// level switches and spawn triggers.
		if(GameState.state != GameState.State.Tutorial && GameState.state != GameState.State.Crash
		   && GameState.state != GameState.State.Recover) {
			distance += CarController.carSpeed * Time.deltaTime;
		}

		if(isInTunnel == false) {
			
			if(distance > getSwitchDistance(countLevel)) {
				switchRoad(true);
				isInTunnel = true;
			}
		}
		else {
			// Tunnel progress is counted apart from distance and grows in every non-UI state;
			// after 300 units the next road begins.
			tunnelMoveDistance += CarController.carSpeed * Time.deltaTime;
			if(tunnelMoveDistance > tunnelLength) {
				tunnelMoveDistance = 0;
				isInTunnel = false;
				switchRoad(false);
			}
		}

		if(GameState.state == GameState.State.Play  && countLevel >= 3) {
			// Fog is tried at most once every 30 seconds, and the countdown runs only while
			// playing at level 3 or above.
			if(showFogTimeLeft < 0) {
				showFogTimeLeft = 30;
				if(MathUtil.isProbabilityTrue(fogProbability)) {
					fog.show();
				}
			}
			else {
				showFogTimeLeft -= Time.deltaTime;
			}
		}

		if(hasShowGold == false && distance > showGoldDistance) {
			hasShowGold = true;
			
			// On entering the tunnel this always succeeds, because switchRoad set showGoldDistance
			// to the distance just passed and isInTunnel is already true. Two gold patterns are
			// then placed, at z 125 and z 225.
			if(MathUtil.isProbabilityTrue(goldProbability) || isInTunnel) {

				int index = Random.Range(0, 6);
				goldCreater.createGold(index, new Vector3(0, 0, goldDistanceUnit * 1.25f));

				if(isInTunnel) {
					int index2 = Random.Range(0, 6);
					goldCreater.createGold(index2, new Vector3(0, 0, goldDistanceUnit * 2.25f));
				}
				if(MathUtil.isProbabilityTrue(magnetProbability)) {
					magnet.show(95.0f);
				}

			}
		}
		
		if(hasShowRoadEx == false && distance > showRoadExDistance) {
			hasShowRoadEx = true;
			if(MathUtil.isProbabilityTrue(roadExProbability)) {
				int index = Random.Range(0, roadexList.Length);
				// If index 2 is drawn but the AI refuses a block, one of the first two extras is
				// shown instead.
				if(index == 2 && !gameCtrl.aiCtrl.isCanCreateBlock()) {
					index = Random.Range(0, 2);
					roadexList[index].show(new Vector3(0, 0, roadExShowDistance));
				}
				else {
					roadexList[index].show(new Vector3(0, 0, roadExShowDistance));
				}
			}
		}
	}

	private float getSwitchDistance(int level) {
		// With oneLevelDistance 1000, level 1 switches at 1000; with 1500, level 2 switches at
		// 2*1500 + 300 = 3300.
		return level * oneLevelDistance + (level-1) * tunnelLength;
	}

	private void switchRoad(bool isEnterTunnel) {
        if (isEnterTunnel)
        {
            // The tunnel starts where the old road's next part would go, while the old road keeps
            // scrolling until its parts have passed, so the two meet end to end.
            Vector3 roadEndPos = currentRoad.getLastAndNextPartPos();
            currentRoad.hide();

            // The old road is kept so that its door can be handed to the tunnel's entrance.
            Road lastRoad = currentRoad;
            currentRoad = tunnelObject.GetComponent<Road>();
            currentRoad.transform.parent = this.transform;
            (currentRoad as Tunnel).show(roadEndPos, lastRoad.tunnelDoor);

            showGoldDistance = getSwitchDistance(countLevel);
            hasShowGold = false;

            gameCtrl.aiCtrl.onTunnelEnter();
        }
        else
        {
            Vector3 roadEndPos = currentRoad.getLastAndNextPartPos();
            currentRoad.hide();

            // Roads follow the shuffled order from reset and wrap around after the last one.
            currentRoadIndex = (currentRoadIndex + 1) % roadObjects.Length;
            currentRoad = roadObjects[roadOrders[currentRoadIndex]].GetComponent<Road>();
            currentRoad.transform.parent = this.transform;
            currentRoad.show(roadEndPos);

            // Picks the list entry for the next level, capped at the last one: countLevel 1 gives
            // index 1 (1500), and 3 or above gives index 3 (2000).
            oneLevelDistance = oneLevelDistanceList[(countLevel + 1 > oneLevelDistanceList.Length ? oneLevelDistanceList.Length : countLevel + 1) - 1];
            // This is computed before countLevel++, so getSwitchDistance uses the level just
            // finished together with the new oneLevelDistance.
            showGoldDistance = getSwitchDistance(countLevel) + oneLevelDistance / 3 + tunnelLength;
            hasShowGold = false;

            showRoadExDistance = getSwitchDistance(countLevel) + oneLevelDistance * 2 / 3 + tunnelLength;

            hasShowRoadEx = false;
            countLevel++;

            gameCtrl.carCtrl.shiftUp();

            gameCtrl.aiCtrl.onSwitchRoad();
        }
        
	}

	private void hideOther(int index) {
		
		for(int i=0; i<roadObjects.Length; i++) {
			
			if(i == index) {
				roadObjects[i].SetActiveRecursively(true);
			}
			else {
				roadObjects[i].SetActiveRecursively(false);
			}
		}
	}

	public void reset() {
		
		distance = 0;
		countLevel = 1;

		oneLevelDistance = oneLevelDistanceList[0];
		
		currentRoadIndex = 0;
		// The order comes from MathUtil.getRandomNums, and only the first road in it is left
		// active.
		roadOrders = MathUtil.getRandomNums(0, roadObjects.Length, roadObjects.Length);
		hideOther(roadOrders[currentRoadIndex]);
		
		currentRoad = roadObjects[roadOrders[currentRoadIndex]].GetComponent<Road>();
		currentRoad.transform.parent = this.transform;
		currentRoad.show(Vector3.zero);
		
		for(int i=0; i<roadexList.Length; i++) {
			// hide returns without effect on extras that are not shown.
			roadexList[i].hide();
		}
		
		// The first level's triggers are gold near 333, an extra near 667 and the first fog check
		// after 10 seconds.
		showGoldDistance = oneLevelDistance/3;
		
		showRoadExDistance = oneLevelDistance*2/3;
		
		showFogTimeLeft = 10.0f;
		
		hasShowGold = false;
		hasShowRoadEx = false;
		fog.forceHide();
		magnet.hide();
		goldCreater.destroyAllGolds();
		
		tunnelMoveDistance = 0;
		isInTunnel = false;
		tunnelObject.SetActiveRecursively(false);
	}

	public void init() {
		// empty
	}
	
	public void play() {
		reset();
	}
	
	public void pause() {

	}
	
	public void resume() {

	}
	
	public void retry() {
		reset();
		
	}
	
	public void backToMenu() {

	}
	
	public void gameOver() {

	}

	public void onUIEnter() {

	}	
	public void onPrepareEnter() {
		// empty
	}	
	
	public void onPlayEnter() {
		
	}	
	
	public void onCrashEnter() {
		// empty
	}	
	
	public void onRecoverEnter() {
		
	}	
	
	public void onOverEnter() {
	}
	
	public void onPauseEnter() {
	}

	public void onUIExit() {
	}
	
	public void onPrepareExit() {
	}
	
	public void onPlayExit() {
	}
	
	public void onCrashExit() {
	}
	
	public void onRecoverExit() {
	}	
	
	public void onOverExit() {
	}	
	
	public void onPauseExit() {
	}
}
