using UnityEngine;

public class UIController : MonoBehaviour {

	public UIPlaying uiPlaying;
	public UIReadyGo uiReadyGo;
}
