using UnityEngine;

public class writeLog : MonoBehaviour {
	public bool isDebug;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void sendLog()
	{
		if (isDebug)
			Debug.Log("GA >>>>> "+Application.loadedLevelName);
		// The screen is sent only when an analytics instance exists; otherwise nothing is logged.
		if(GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen(Application.loadedLevelName);
		}
	}
}
