/*
 * Runs the zone carousel on the level select screen. Zones are counted by the "zone" tag, and the
 * current zone is stored under the CurrentZone key. Moving between zones plays a switchA-B clip
 * forwards or backwards. go_right and go_left wrap around at the ends and save the new zone only
 * when SelectZone starts a clip. Update adjusts the arrows once as each clip starts and once after
 * it ends.
 */
using UnityEngine;

public class selectLevelControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		showedArr = true;
		leftArr.SetActive(false);
		rightArr.SetActive(true);

		GameObject[] zones = GameObject.FindGameObjectsWithTag("zone");
		zoneCount = zones.Length;
		
		if(PlayerPrefs.HasKey("CurrentZone"))
		{
			currentZone = PlayerPrefs.GetInt("CurrentZone");
		}else
		{
			currentZone = 1;
			PlayerPrefs.SetInt("CurrentZone", 1);
		}

		// The layout starts at zone 1, so a saved zone other than 1 is reached by animating from 1
		// to it.
		if(currentZone != 1)
		{
			if(SelectZone(1, currentZone))
			{
				PlayerPrefs.SetInt("CurrentZone", currentZone);
			}
		}

	}
	
	public int zoneCount=0;
	
	public int currentZone = 0;
	
	public GameObject leftArr;
	public GameObject rightArr;
	
	public string nameCurrentAnimation = "switch1-2";
	
	private bool showedArr = true;
	
	// Update is called once per frame
	void Update () {
	
		// While a clip plays, the left arrow hides at zone 1 and the right arrow at the last zone.
		// Once the clip stops, any arrow not at an end is shown again; showedArr makes each change
		// run once, not every frame.
		if(NowAnimation())
		{
			if(showedArr)
			{
				if(currentZone == 1)
				{
					leftArr.SetActive(false);
				}
				if(currentZone == zoneCount)
				{
					rightArr.SetActive(false);
				}
				showedArr = false;
			}
		}else
		{
			if(!showedArr)
			{
				if(currentZone != 1)
				{
					leftArr.SetActive(true);
				}
				if(currentZone != zoneCount)
				{
					rightArr.SetActive(true);
				}
				showedArr = true;
			}
		}
		
	}
	
	public void go_right()
	{
		if(PlayerPrefs.HasKey("CurrentZone"))
		{
			currentZone = PlayerPrefs.GetInt("CurrentZone");
			int goto_zone;
			// Going right from the last zone wraps to zone 1, so with 4 zones, going right from 4
			// targets 1.
			if(currentZone == zoneCount)
			{
				goto_zone = 1;
			}else
			{
				goto_zone = currentZone+1;
			}
			
			if(SelectZone(currentZone, goto_zone))
			{
				PlayerPrefs.SetInt("CurrentZone", goto_zone);
			}
		}
	}
	
	public void go_left()
	{
		if(PlayerPrefs.HasKey("CurrentZone"))
		{
			currentZone = PlayerPrefs.GetInt("CurrentZone");
			int goto_zone;
			if(currentZone == 1)
			{
				goto_zone = zoneCount;
			}else
			{
				goto_zone = currentZone-1;
			}
			if(SelectZone(currentZone, goto_zone))
			{
				PlayerPrefs.SetInt("CurrentZone", goto_zone);
			}
		}
	}
	
	/// <summary>
	/// Returns false while the current clip plays or when both zones are the same. Clip names put
	/// the lower zone first, so moving from 3 to 2 plays switch2-3 at speed -1 from its end.
	/// currentZone becomes EndZone as soon as playback starts.
	/// </summary>
	public bool SelectZone(int StartZone, int EndZone)
	{
		if(animation.IsPlaying(nameCurrentAnimation))
		{
			return false;
		}
		
		if(StartZone == EndZone)
		{
				return false;
		}
	
		string nameAnimation = "switch";
		
		bool reverse;
		if(StartZone < EndZone)
		{
			nameAnimation = nameAnimation+StartZone.ToString()+'-'+EndZone.ToString();
			reverse = false;
		}else
		{
			nameAnimation = nameAnimation+EndZone.ToString()+'-'+StartZone.ToString();
			reverse = true;
		}
		
		nameCurrentAnimation = nameAnimation;
		
		if(!reverse)
		{
			animation[nameAnimation].speed = 1.0f;
			animation[nameAnimation].time = 0.0f;
			animation.Play(nameAnimation);
		}else
		{
			animation[nameAnimation].speed = -1.0f;
			animation[nameAnimation].time = animation[nameAnimation].length;
			animation.Play(nameAnimation);
		}
		
		currentZone = EndZone;
		return true;	
	}
	
	public bool NowAnimation()
	{
		return animation.IsPlaying(nameCurrentAnimation);
	}
}
