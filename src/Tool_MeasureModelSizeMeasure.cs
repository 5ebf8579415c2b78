using UnityEngine;

public class Tool_MeasureModelSizeMeasure : MonoBehaviour {
	void Start () {
        Vector3 a = this.renderer.bounds.size;
        Debug.Log(a);
    }
	

	void Update () {
	
	}
}
