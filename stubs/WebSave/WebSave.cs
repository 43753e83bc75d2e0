// Stand-in for the game's save server, which is not rebuilt: it keeps the last save sent for each
// character slot in memory and in websave.txt (working folder). It calls no network address.
using System.Collections.Generic;
using System.IO;
using System.Linq;

public static class WebSave
{
	public static readonly Dictionary<int, string> Saves = new Dictionary<int, string>();

	public static void Send(int slot, string save)
	{
		Saves[slot] = save;
		File.WriteAllLines("websave.txt", Saves.Select(p => p.Key + "\t" + p.Value));
	}
}
