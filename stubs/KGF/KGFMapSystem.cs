// Stand-in for the KGF minimap module (Kolmich Game Framework: KGFMapSystem, KGFUtils.Settings).
// No map is drawn; the system keeps whether the minimap is on, for the host to show.
using UnityEngine;

public class KGFMapSystem : MonoBehaviour
{
	public bool minimapEnabled { get; private set; } = true;

	public void SetMinimapEnabled(bool theEnable) { minimapEnabled = theEnable; }
}

namespace KGFUtils.Settings
{
	/// <summary>The scripts import this namespace but use nothing from it; a namespace exists in a
	/// library only through a type in it.</summary>
	internal static class Placeholder
	{
	}
}
