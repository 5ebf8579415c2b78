using UnityEngine;

/// <summary>
/// Places copies of the gold patterns, moves them toward the car with the road and destroys
/// each once past the bottom. The copies are its children.
/// </summary>
public class GoldCreater : MonoBehaviour {

	public GameObject[] goldPatterns;

	void Update() {
		// Backwards, since a destroyed copy leaves the children.
		for(int i=transform.childCount-1; i>=0; i--) {
			Transform gold = transform.GetChild(i);
			gold.position += new Vector3(0, 0, -MySmoothDeltaTime.roadMove());
			if(gold.position.z < RoadController.bottom) {
				Destroy(gold.gameObject);
			}
		}
	}

	public void createGold(int index, Vector3 pos) {
		GameObject go = Instantiate(goldPatterns[index]) as GameObject;
		go.transform.parent = transform;
		go.transform.position = pos;
		go.SetActiveRecursively(true);
	}

	public void destroyAllGolds() {
		for(int i=transform.childCount-1; i>=0; i--) {
			Destroy(transform.GetChild(i).gameObject);
		}
	}
}
