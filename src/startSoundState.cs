using UnityEngine;

public class startSoundState : MonoBehaviour 
{
	

	public GameObject sound_on;
	public GameObject sound_off;

	// Use this for initialization
	void Start () 
	{
		// When sound is on, both objects keep their scene-set active state.
		if (sceneManager.soundState == false) 
		{
			sound_on.SetActive (false);
			sound_off.SetActive (true);
		}

	}
	
	// Update is called once per frame
	void Update () 
	{
	

	}

}
