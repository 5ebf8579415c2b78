using UnityEngine;

public class UIPlaying : MonoBehaviour {

	public MyButton btPause;
}
