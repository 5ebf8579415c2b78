/*
 * Maps the three lane numbers to fixed x positions and sorts an x position into a lane, with the
 * bands split at -2.1 and 2.1.
 */
using UnityEngine;

public class Lane {

	public const int Left = 0;
	public const int Middle = 1;
	public const int Right = 2;
	
	// 左中右赛道 x 坐标
	public static float convertToXpos(int type) {
		
		// Middle, and any number that is not Left or Right, leave x at 0.
		float x = 0.0f;
		
		switch(type) {
		case Left:
			x = -4.2f;
			break;
		case Right:
			x = 4.2f;
			break;
		}
		
		return x;
	}
	
	public static bool isInLane(int type, float pos) {
		
		int posType = Middle;
		
		
		// The boundary values go to the outer lanes: -2.1 counts as Left and 2.1 as Right, while x
		// = 1.5 is Middle.
		if(pos <= -2.1f) {
			posType = Left;
		}
		else if(pos > -2.1f && pos < 2.1f) {
			posType = Middle;
		}
		else {
			posType = Right;
		}
		
		return posType == type;
	}

	public static int inLane(float pos) {
		
		int posType = Middle;
		
		
		if(pos <= -2.1f) {
			posType = Left;
		}
		else if(pos > -2.1f && pos < 2.1f) {
			posType = Middle;
		}
		else {
			posType = Right;
		}
		
		return posType;
	}
}
