/*
 * Scrolls the material's main texture offset at a set speed per second on each axis, taking 1 off
 * any value that goes above 1.
 */
using UnityEngine;

public class TextureAnimation : MonoBehaviour {
	
	public float offsetSpeed_Y;
	public float offsetSpeed_X;
	
	void Update () {
		float y = renderer.material.mainTextureOffset.y;
		float x = renderer.material.mainTextureOffset.x;
		
		y += Time.deltaTime * offsetSpeed_Y;
		x += Time.deltaTime * offsetSpeed_X;
		
		if(y > 1) {
			y -= 1;
		}		
		if(x > 1) {
			x -= 1;
		}
		
        renderer.material.mainTextureOffset = new Vector2(x, y);
		
	
	}
}
