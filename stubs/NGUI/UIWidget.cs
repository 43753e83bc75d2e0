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
	float mFill = 1f;
	public float fillAmount { get { return mFill; } set { mFill = value < 0 ? 0 : value > 1 ? 1 : value; } }
}

public class UITexture : UIWidget
{
	public Texture mainTexture { get; set; }
}
