using UnityEngine;

/// <summary>
/// Keeps what the road tells the AI traffic: no new blockade while one is on or in the tunnel.
/// </summary>
public class AiController : MonoBehaviour {

	private bool isRoadBlockOn;
	private bool isInTunnel;

	public void onRoadBlockEnter() {
		isRoadBlockOn = true;
	}

	public void onRoadBlockExit() {
		isRoadBlockOn = false;
	}

	public void onTunnelEnter() {
		isInTunnel = true;
	}

	public void onSwitchRoad() {
		isInTunnel = false;
	}

	public bool isCanCreateBlock() {
		return !isRoadBlockOn && !isInTunnel;
	}
}
