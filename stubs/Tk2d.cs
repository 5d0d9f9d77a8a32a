// Stand-in for 2D Toolkit (tk2d), not the toolkit itself: text meshes keep their text and colour,
// a button sends its message to its target when a touch lands on it, anchors keep their offset.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
}

public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
	public string messageName = "";

	void Update()
	{
		if (Input.tapped == gameObject)
			targetObject.SendMessage(messageName);
	}
}

public class tk2dCameraAnchor : MonoBehaviour
{
	public Vector2 AnchorOffsetPixels;
}

public class tk2dSpriteCollectionData : MonoBehaviour { }
