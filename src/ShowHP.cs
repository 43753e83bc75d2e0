using UnityEngine;

/// <summary>
/// HP bar of the current target. Only the monster set in CIBLE refreshes it.
/// </summary>
public class ShowHP : MonoBehaviour {
	public GameObject CIBLE;

	public void UpdateHp(int maxHP, int HP) {
		GetComponent<UISprite>().fillAmount = (float)HP / maxHP;
	}
}
