/*
 * Sets up one level button on the select screen from saved progress. The GameObject's name is the
 * level number, so an object named 3 maps to scene "Level 3" and to the PlayerPrefs key "Level 3".
 * Saved values 0, 1 and 2 show the lock, a gray number or a white number. open_level loads the
 * scene only when locked is false.
 */
using UnityEngine;

public class levelCase : MonoBehaviour {

	public GameObject spriteLock;
	public GameObject textNumber;
	public bool locked;
	
	// Use this for initialization
	void Start () {
		string sceneName ="Level "+gameObject.name;
		bool playable = Application.CanStreamedLevelBeLoaded(sceneName);
		if(playable)
		{
			// Level 1 is unlocked whatever is saved; its number turns white on a saved 2 and gray
			// when nothing is saved.
			if(sceneName == "Level 1")
			{
				locked = false;
				spriteLock.SetActive(false);
				textNumber.SetActive(true);
				
				if(PlayerPrefs.HasKey("Level 1"))
				{
					if(PlayerPrefs.GetInt("Level 1") == 2)
					{
						textNumber.GetComponent<tk2dTextMesh>().color = Color.white;
					}
				}else
				{
					textNumber.GetComponent<tk2dTextMesh>().color = Color.gray;
				}
				return;
			}
			
			if(PlayerPrefs.HasKey(sceneName))
			{
				int savedState = PlayerPrefs.GetInt(sceneName);
				switch(savedState)
				{
				case 0: textNumber.SetActive(false);
						spriteLock.SetActive(true);
						break;
				case 1: locked = false;
						spriteLock.SetActive(false);
						textNumber.SetActive(true);
						textNumber.GetComponent<tk2dTextMesh>().color = Color.gray;
						break;
				case 2: locked = false;
						spriteLock.SetActive(false);
						textNumber.SetActive(true);
						textNumber.GetComponent<tk2dTextMesh>().color = Color.white;
						break;
						
				}
				
			}else
			{
				// A level with no saved entry is recorded as 0 and shown with the lock.
				PlayerPrefs.SetInt(sceneName, 0);
				textNumber.SetActive(false);
				spriteLock.SetActive(true);
			}
		}else
		{
			// Scenes that cannot be loaded show neither the lock nor the number.
			spriteLock.SetActive(false);
			textNumber.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void open_level()
	{
		if(!locked)
			Application.LoadLevel("Level "+this.name);
	}
}
