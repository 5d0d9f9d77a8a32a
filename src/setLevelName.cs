using UnityEngine;

public class setLevelName : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Shows the scene name, e.g. "Level 4", as the heading.
		gameObject.GetComponent<tk2dTextMesh>().text = Application.loadedLevelName;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
