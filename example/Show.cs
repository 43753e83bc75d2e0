// Standing in for the screen: what an object shows, and the saved values.
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Show
{
	public static void Print(GameObject go)
	{
		if (go == null) return;
		Transform t = go.transform;
		// Rotation and scale are appended only when they differ from zero angles and unit scale,
		// so a plain object prints just its name, whether it is active in the hierarchy, and its
		// position.
		Host.Print(go.name + ": active " + go.activeInHierarchy + ", at " + t.localPosition
			+ (t.localEulerAngles != Vector3.zero ? ", turned " + t.localEulerAngles : "") + (t.localScale != Vector3.one ? ", scale " + t.localScale : ""));
		foreach (Component c in go.GetComponents<Component>())
		{
			string state = State(c);
			// A null state, returned only for Transform, skips the component; an empty one prints
			// the type name alone, and a disabled Behaviour is marked after it.
			if (state != null) Host.Print("  " + c.GetType().Name + (state == "" ? "" : ": " + state) + (c is Behaviour b && !b.enabled ? " (disabled)" : ""));
		}
	}

	static string State(Component c)
	{
		switch (c)
		{
			case UILabel l: return "\"" + l.text + "\"";
			case UISprite s: return s.spriteName + ", fill " + s.fillAmount.ToString(CultureInfo.InvariantCulture);
			case UITexture t: return t.mainTexture ? t.mainTexture.name : "none";
			case UIButton b: return b.isEnabled ? "enabled" : "disabled";
			case UICheckbox x: return x.isChecked ? "checked" : "unchecked";
			case Animation a: return "playing " + (a.playing ?? "nothing");
			// Each float parameter prints as its name and value, in invariant culture.
			case Animator a: return string.Join(", ", a.floats.Select(p => p.Key + " " + p.Value.ToString(CultureInfo.InvariantCulture)));
			case Renderer r: return r.enabled ? "shown" : "hidden";
			case AudioSource a: return a.mute ? "muted" : "sound on";
			case KGFMapSystem m: return "minimap " + (m.minimapEnabled ? "on" : "off");
			case Transform _: return null;
			default: return "";
		}
	}

	public static string Pref(string key)
	{
		// int.MinValue marks a key with no int: an int prints as is, then a nonzero float, and
		// otherwise the stored string.
		int i = PlayerPrefs.GetInt(key, int.MinValue);
		if (i != int.MinValue) return i.ToString();
		float f = PlayerPrefs.GetFloat(key);
		return f != 0 ? f.ToString(CultureInfo.InvariantCulture) : PlayerPrefs.GetString(key);
	}
}
