/*
 * Holds per-level game state in static fields that other scripts share: occupied x/y positions,
 * coin counts, star flags, and the pause and finish flags. Start resets these when the level loads
 * and counts the "coin" tagged objects as the target. Update clears the direction flags each
 * frame, handles Escape, recomputes the stars and applies pause through Time.timeScale.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using UnityEngine;

public class xa : MonoBehaviour {

	public class bfItem
    {
        public float x { get; set;}
		public float y { get; set;}
		public bool p { get; set;}
    }
	
	public static float orthSize = 0 , orthSizeX , orthSizeY , camRatio;

	
	public static bool checkPos(Vector3 v)
	{
		// Positions match only when x and y are exactly equal as floats; z is ignored.
		return !buffer.Any(z => z.x == v.x && z.y == v.y);
	}
	
	public static void addPos(Vector3 v, bool p = false)
	{
		buffer.Add(new bfItem(){x=v.x,y=v.y, p = p});
	}
	
	public static void removePos(Vector3 v)
	{
		if(buffer.Any(z => z.x == v.x && z.y == v.y))
		{
			// Single expects exactly one match, and addPos does not check for duplicates, so two
			// equal entries make this throw.
			buffer.Remove(buffer.Single(z => z.x == v.x && z.y == v.y));
		}
	}
	
	// Use this for initialization
	void Start () {
		buffer = new List<bfItem>();
		coinScore = 0;
		GameObject[] coins = GameObject.FindGameObjectsWithTag("coin");
		needCoin = coins.Length;
		levelFinished = false;
		levelComplete = false;
		isPause = false;
		alive = true;
		Time.timeScale = 1;
	}
	
	public static bool blockedRight , blockedLeft , blockedUp , blockedDown;
	public static bool canPushLeft , canPushRight;
	
	public static GameObject goLeft, goRight;
	
	public static bool isLeft, isRight, isUp, isDown;
	
	public static bool alive;
	
	public static List<bfItem> buffer;
	
	public static int coinScore;
	public static int needCoin;
	
	public static bool isPause = false, levelFinished, levelComplete = false;
	
	public static bool oneStar, twoStar, threeStar;
	
	public static bool mainScene = false;
	
	// Update is called once per frame
	void Update () {
		
		isLeft = false;
		isUp = false;
		isRight = false;
		isDown = false;
		
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(mainScene)
			{
				Application.Quit();
			}else
			{
				Camera.main.GetComponent<cameraControl>().set_pause();
			}
		}
		
		// With 10 coins, one star needs 3 (3.3 rounded) and two stars need 7 (6.6 rounded).
		// Reaching one star sets levelFinished, which stays set until the next Start.
		oneStar = (coinScore >= Mathf.Round(needCoin*0.33f));
		twoStar = (coinScore >= Mathf.Round(needCoin*0.66f));
		threeStar = (coinScore == needCoin);
		
		if(oneStar)
		{
			levelFinished = true;
		}
		
		if(isPause)
			Time.timeScale = 0;
		else
			Time.timeScale = 1;
	}
}
