using UnityEngine;

public class Tool_MeasureModelSizeMeasure : MonoBehaviour {
	void Start () {
        // The bounds size is read into a local and never stored, so nothing outside Start sees it.
        Vector3 a = this.renderer.bounds.size;
    }
	

	void Update () {
	
	}
}
