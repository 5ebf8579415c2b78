public class GameProp {

	public enum Type {
		Hide,
		Reset,
	}
}
