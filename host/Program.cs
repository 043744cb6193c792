using System;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part for the game's scripts. Reads commands from standard input.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Shell.RealTime = true;
		Shell.Boot(args);
		string line;
		while (!Application.HasQuit && (line = Console.ReadLine()) != null)
			Console.Write(Shell.Run(line));
		return 0;
	}
}
