using UnityEngine;

public class showScore : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Rewritten every frame, e.g. "3/9" for three of nine coins.
		GetComponent<tk2dTextMesh>().text = xa.coinScore + "/" + xa.needCoin;
	}
}
