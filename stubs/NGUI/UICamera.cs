// Stand-in for the NGUI 2.x UI library (Tasharen Entertainment): the UI camera's last hit, NGUITools,
// and the drag-and-drop example's DragDropContainer marker.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>What the last press or release was over; the host sets it as it delivers them.</summary>
	public static RaycastHit lastHit;
}

public static class NGUITools
{
	public static float soundVolume { get; set; } = 1f;

	/// <summary>A copy of the prefab under the parent, at its origin with no rotation and unit scale.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
		}
		return go;
	}
}

public class DragDropContainer : MonoBehaviour
{
}
