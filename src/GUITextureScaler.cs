using UnityEngine;

public class GUITextureScaler : MonoBehaviour {
    // scale the GUITexture's pixel inset with the screen resolution
    void Awake() {
        // Without an attached GUITexture the inset is left untouched.
        if (guiTexture) {
            // adjust for the scale
            // preserve relative origin
            float xRelative = guiTexture.pixelInset.x * GlobalDefine.screenScale.x;
            float yRelative = guiTexture.pixelInset.y * GlobalDefine.screenScale.y;
            float scaledWidth = guiTexture.pixelInset.width * GlobalDefine.screenScale.x;
            float scaledHeight = guiTexture.pixelInset.height * GlobalDefine.screenScale.y;
            guiTexture.pixelInset = new Rect(xRelative,
                                yRelative, scaledWidth, scaledHeight);
        }
    }

}
