/*
 * Logs the attached renderer's world-space bounding box size once at startup.
 */
using UnityEngine;

public class Tool_MeasureModelSizeMeasure : MonoBehaviour {
	void Start () {
        Debug.Log(this.renderer.bounds.size);
    }
	

	void Update () {
	
	}
}
