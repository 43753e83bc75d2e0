/*
 * Creates a floating HUD label when the component starts: an instance of HUDprefab is added under
 * HUDRoot.go, renamed gatePortal, set to follow target, and given a Teleport Stones text;
 * destroyHUD removes it if it exists.
 */
using System;
using UnityEngine;

public class area_back : MonoBehaviour
{
	public GameObject HUDprefab;

	private GameObject myHud;

	private HUDText mText;

	public Transform target;

	public int level = -1;

	private void Start()
	{
		this.createHUD();
	}

	public void destroyHUD()
	{
		if ((bool)this.myHud)
		{
			UnityEngine.Object.Destroy(this.myHud);
		}
	}

	public void createHUD()
	{
		this.myHud = NGUITools.AddChild(HUDRoot.go, this.HUDprefab);
		this.myHud.name = "gatePortal";
		this.myHud.GetComponent<UIFollowTarget>().target = this.target;
		this.mText = this.myHud.GetComponentInChildren<HUDText>();
		this.mText.Add("[FFD700]Teleport Stones", Color.white, 1E+09f);
	}
}
