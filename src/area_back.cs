using System;
using UnityEngine;

public class area_back : MonoBehaviour
{
	public GameObject HUDprefab;

	private GameObject hudPrefab;

	private HUDText mText;

	public Transform target;

	public int level = -1;

	private void Start()
	{
		this.createHUD();
	}

	public void destroyHUD()
	{
		if ((bool)this.hudPrefab)
		{
			UnityEngine.Object.Destroy(this.hudPrefab);
		}
	}

	public void createHUD()
	{
		// The label is parented under HUDRoot.go and follows target. Call destroyHUD before
		// createHUD again, or the earlier label can no longer be reached.
		this.hudPrefab = NGUITools.AddChild(HUDRoot.go, this.HUDprefab);
		this.hudPrefab.name = "gatePortal";
		this.hudPrefab.GetComponent<UIFollowTarget>().target = this.target;
		this.mText = this.hudPrefab.GetComponentInChildren<HUDText>();
		// A stay time of 1E+09 seconds keeps the label up for the whole session.
		this.mText.Add("[FFD700]Teleport Stones", Color.white, 1E+09f);
	}
}
