// Stand-in for the NGUI 2.x UI library (Tasharen Entertainment): buttons and checkboxes.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;

	void Awake()
	{
		if (tweenTarget == null) tweenTarget = gameObject;
	}
}

/// <summary>As in NGUI 2.x, a button with a collider is enabled while its collider is, so a disabled
/// button takes no clicks.</summary>
public class UIButton : UIButtonColor
{
	bool mEnabled = true;

	public bool isEnabled
	{
		get { Collider c = collider; return c ? c.enabled : mEnabled; }
		set { Collider c = collider; if (c) c.enabled = value; else mEnabled = value; }
	}
}

/// <summary>A checkbox, or with a radioButtonRoot one option of a group: checking it unchecks the
/// other checkboxes under that root, and a checked option cannot be unchecked by itself. Each change
/// of state sends functionName, with the new state, to eventReceiver.</summary>
public class UICheckbox : MonoBehaviour
{
	public Transform radioButtonRoot;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	bool mChecked;

	public bool isChecked
	{
		get { return mChecked; }
		set { if (radioButtonRoot == null || value) Set(value); }
	}

	void Set(bool state)
	{
		if (mChecked == state) return;
		if (radioButtonRoot != null && state)
			foreach (UICheckbox other in radioButtonRoot.GetComponentsInChildren<UICheckbox>())
				if (other != this && other.radioButtonRoot == radioButtonRoot) other.Set(false);
		mChecked = state;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) Host.Notify(eventReceiver, functionName, state);
	}

	void OnClick() { if (enabled) isChecked = !isChecked; }
}
