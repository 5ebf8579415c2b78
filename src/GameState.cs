public class GameState {

	public enum State {
		UI,
		Prepare,
		Tutorial,
		Play,
		Crash,
		Recover,
		Over,
		Pause,
	}

	// UI until the game starts.
	public static State state = State.UI;
}
