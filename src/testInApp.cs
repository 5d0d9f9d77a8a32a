/*
 * Draws three debug buttons that write or delete the "no_ads" PlayerPrefs flag; setting it to 1
 * also stops ads through the object tagged "ads" and has the main camera's controller recheck ads.
 */
using UnityEngine;

public class testInApp : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI()
	{
		
		if(GUI.Button(new Rect(10,200,150,100),"no ads = 0"))
		{
			PlayerPrefs.SetInt("no_ads",0);
		}
		if(GUI.Button(new Rect(10,310,150,100),"no ads = 1"))
		{
			PlayerPrefs.SetInt("no_ads",1);
			GameObject ads_controller = GameObject.FindGameObjectWithTag("ads");
			if (ads_controller!=null){
				ads_controller.GetComponent<AdMobPluginControl>().stopAds();
			}
			// Only the "_main" scene uses cameraControlMain; any other scene expects cameraControl
			// on the main camera.
			if (Application.loadedLevelName == "_main")
				Camera.main.GetComponent<cameraControlMain>().CheckAds();
			else
				Camera.main.GetComponent<cameraControl>().CheckAds();
		}
		if(GUI.Button(new Rect(10,420,150,100),"rem key"))
		{
			PlayerPrefs.DeleteKey("no_ads");
		}
	}
}
