/*
 * Static helpers drive the host by scene name and command strings and read back positions, sprite
 * names, text and camera components; the assembly attribute runs tests one at a time, since they
 * share static game state and PlayerPrefs.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example host's scenes and taps, as a user of the start would.</summary>
public abstract class Game
{
	protected static void Start(string scene) { Host.Start(scene); }
	protected static void Tap(params string[] commands) { foreach (string c in commands) Host.Run(c); }
	/// <summary>
	/// Waiting goes through Host.Run as a "wait N" command, like any tap.
	/// </summary>
	protected static void Wait(int frames) { Host.Run("wait " + frames); }
	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	protected static cameraControl Cam { get { return Camera.main.GetComponent<cameraControl>(); } }
	protected static cameraControlMain MapCam { get { return Camera.main.GetComponent<cameraControlMain>(); } }
	protected static Vector3 At(string name) { return Find(name).transform.position; }
	protected static string Sprite(string name) { return Get<SpriteRenderer>(name).sprite.name; }
	protected static string Text(string name) { return Get<tk2dTextMesh>(name).text; }
}
