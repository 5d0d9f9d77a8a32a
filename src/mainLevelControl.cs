using UnityEngine;

public class mainLevelControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// The scene must be named exactly "SelectLevel" to be loaded.
	/// </summary>
	void start_selectlevel()
	{
		Application.LoadLevel("SelectLevel");
	}
}
