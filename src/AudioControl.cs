using UnityEngine;

/// <summary>
/// Click sound for a camera's button handlers, heard only while sound is on.
/// </summary>
public class AudioControl : MonoBehaviour {

	public AudioClip click;

	public void PlayClick()
	{
		if(sceneManager.soundState)
			audio.PlayOneShot(click);
	}
}
