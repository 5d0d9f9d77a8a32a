using UnityEngine;

public class finishControl : MonoBehaviour {

	public Sprite openedTexture;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame, so the exit shows open from the first frame one star is reached.
		if(xa.levelFinished)
		{
			GetComponent<SpriteRenderer>().sprite = openedTexture;
		}
	}
}
