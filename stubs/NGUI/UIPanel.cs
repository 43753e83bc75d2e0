// Stand-in for the NGUI 2.x UI library (Tasharen Entertainment): panels, scrolling lists and grids.
// Nothing is drawn or clipped and nothing scrolls: dragging is not simulated.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public bool widgetsAreStatic;
}

public class UIScrollBar : MonoBehaviour
{
}

/// <summary>A scrolling list. Its content never scrolls here, so it is always at its start and
/// ResetPosition has nothing to move.</summary>
public class UIDraggablePanel : IgnoreTimeScale
{
	public UIScrollBar verticalScrollBar;
	public bool repositionClipping;

	public void ResetPosition() { }
}

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
}

public class UIDragObject : IgnoreTimeScale
{
}

/// <summary>Lays out its active children in cells, in order: maxPerLine to a row, or one column
/// when maxPerLine is 0.</summary>
public class UIGrid : MonoBehaviour
{
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			int x = maxPerLine > 0 ? i % maxPerLine : 0, y = maxPerLine > 0 ? i / maxPerLine : i;
			child.localPosition = new Vector3(cellWidth * x, cellHeight * -y, child.localPosition.z);
			i++;
		}
	}
}
