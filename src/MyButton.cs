using UnityEngine;

public class MyButton : MonoBehaviour {
}
