// Stand-in for the NGUI 2.x UI library (Tasharen Entertainment): the widgets. Nothing is drawn;
// each widget keeps what the scripts set on it, so that the host can show it.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color { get; set; } = Color.white;
	public int depth { get; set; }
}

public class UILabel : UIWidget
{
	public string text { get; set; } = "";
}

public class UISprite : UIWidget
{
	public string spriteName { get; set; }
	public float fillAmount { get; set; } = 1f;
}

public class UITexture : UIWidget
{
	public Texture mainTexture { get; set; }
}
