using UnityEngine;

/// <summary>
/// A door on the level map. ShowScoreMain adds up collectedStar over all doors and opens the door
/// when the total reaches its threshold.
/// </summary>
public class LevelDoorControl : MonoBehaviour {

	public int levelNumber;
	public Sprite openedTexture;
	public bool isOpen;
	public int collectedStar;

	// Use this for initialization
	void Start () {
		// The best star count that cameraControl.save_result keeps under the level's scene name.
		string levelName = "Level " + levelNumber.ToString();
		collectedStar = PlayerPrefs.HasKey(levelName) ? PlayerPrefs.GetInt(levelName) : 0;
	}
}
