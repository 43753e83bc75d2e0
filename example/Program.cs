// The start: plays the engine host's part. It builds a scene, runs frames and reads commands from
// standard input, one a line, printing what each did (see README).
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		Shell.Start(args.Length > 0 ? args[0] : "title");
		string line;
		while (!UnityEngine.Host.quitRequested && (line = Console.ReadLine()) != null)
		{
			Shell.Run(line);
		}
		UnityEngine.PlayerPrefs.Save();
	}
}
