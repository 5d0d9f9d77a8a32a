/*
 * Restarts the current scene by reloading it through its build index.
 */
using UnityEngine;

[AddComponentMenu("2D Toolkit/Demo/tk2dDemoReloadController")]

public class tk2dDemoReloadController : MonoBehaviour
{		
	private void Reload()
	{
		Application.LoadLevel (Application.loadedLevel);
	}
}
