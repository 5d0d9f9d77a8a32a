using UnityEngine;

/// <summary>
/// Plays the map's intro once cameraControlMain.button_start sets playStartMove, and raises ready
/// when it has played out; the camera clears ready after showing the HUD.
/// </summary>
public class playAnimMainMenu : MonoBehaviour {

	public bool playStartMove;
	public bool ready;
	public string nameStartAnimation = "startMove";
	private bool playing = false;

	// Update is called once per frame
	void Update () {
		if(!playStartMove)
			return;

		if(!playing)
		{
			animation.Play(nameStartAnimation);
			playing = true;
		}else if(!animation.IsPlaying(nameStartAnimation))
		{
			playing = false;
			playStartMove = false;
			ready = true;
		}
	}
}
