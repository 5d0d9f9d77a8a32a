using UnityEngine;

public class inapp_setup : MonoBehaviour {
// Use this for initialization
	
	void Start () {
		GameObject inapp_controller = GameObject.FindGameObjectWithTag("inappcontroller");
		// With no tagged controller, the button keeps its inspector-set target.
		if (inapp_controller!=null){
			gameObject.GetComponent<tk2dButton>().targetObject = inapp_controller;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
