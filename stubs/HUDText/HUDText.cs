// Stand-in for the HUD Text add-on for NGUI (Tasharen Entertainment): floating text over objects.
// Nothing is drawn: each text is printed as it appears, with the name of the top object of what
// its label follows.
using UnityEngine;

public class HUDRoot : MonoBehaviour
{
	public static GameObject go;

	void Awake() { go = gameObject; }
}

public class UIFollowTarget : MonoBehaviour
{
	public Transform target;
}

public class HUDText : MonoBehaviour
{
	/// <summary>Numbers show rounded and signed, and zero shows nothing, as in the add-on.</summary>
	public void Add(object obj, Color c, float stayDuration)
	{
		string text = obj.ToString();
		if (obj is int || obj is float)
		{
			int value = (int)Mathf.Round(System.Convert.ToSingle(obj));
			if (value == 0) return;
			text = (value > 0 ? "+" : "") + value;
		}
		Host.Print("HUD " + Over() + ": " + text);
	}

	string Over()
	{
		for (Transform t = transform; t != null; t = t.parent)
		{
			UIFollowTarget follow = t.GetComponent<UIFollowTarget>();
			if (follow == null || follow.target == null) continue;
			Transform over = follow.target;
			while (over.parent != null) over = over.parent;
			return over.name;
		}
		return name;
	}
}
