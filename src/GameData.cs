/// <summary>
/// The game's data for this run.
/// </summary>
public class GameData {

	// Distance, play time, Hide uses, Reset uses, gold spent: see StatisticsSystem.
	public static float[] statistics = new float[5];

	public static bool isFirstInGame = true;

	public static void setFirstInGameToFalse() {
		isFirstInGame = false;
	}
}
