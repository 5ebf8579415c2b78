public class EventManager {

	public delegate void GameEvent();

	public static event GameEvent exitTunnelEvent;
	public static event GameEvent gameStartEvent;

	public static void onExitTunnel() {
		if(exitTunnelEvent != null) {
			exitTunnelEvent();
		}
	}

	public static void onGameStart() {
		if(gameStartEvent != null) {
			gameStartEvent();
		}
	}
}
