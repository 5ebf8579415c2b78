/*
 * Chooses one of four fonts for the attached GUIText from the screen width when the object wakes.
 * If a colour is set and the flag allows it, the text is tinted through a material of its own, and
 * callers can switch the whole object on or off.
 */
using UnityEngine;

public class FontSelect : MonoBehaviour {
	
	public const int MAX_FONTS_COUNT = 4;
	public const int FONT_MINI = 0;
	public const int FONT_SMALL = 1;
	public const int FONT_MIDDLE = 2;
	public const int FONT_LARGE = 3;
	
	public Font[] fonts = new Font[MAX_FONTS_COUNT];
	public Color fontColor = Color.white;
	private int textSize;
	public bool isSetColer;
	
	public void Awake() {

		// The width bands map to font indices, so a screen 350 pixels wide falls in the second
		// band and gets fonts[1].
		if(Screen.width < 300) {
			textSize = FONT_MINI;
		}
		else if(Screen.width < 400) {
			textSize = FONT_SMALL;
		}
		else if(Screen.width < 500) {
			textSize = FONT_MIDDLE;
		}
		else {
			textSize = FONT_LARGE;
		}
		
		guiText.font = fonts[textSize];

		if(fontColor != Color.white && isSetColer) {
			// Tinting a new copy of the font material leaves the font's own material unchanged.
			Material newMaterial = new Material(guiText.font.material);
			newMaterial.color = fontColor;
			guiText.material = newMaterial;
		}
	}

	public void setActive(bool newActivity) {
		this.gameObject.active = newActivity;
	}
}
