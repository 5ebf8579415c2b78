/// <summary>
/// The lane limits that a blockade sets for AI traffic.
/// </summary>
public class AiCreator {

	// -1: no lane is closed.
	public static int limitLane = -1;
	public static bool isTwoLanes;
}
