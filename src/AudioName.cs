// Each name is the name of its clip.
public enum AudioName {
	Car_SpeedNormal,
}
