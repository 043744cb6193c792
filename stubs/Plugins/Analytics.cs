// Stand-in for the analytics plugin (the event-logging service behind CSFlurryEventHandler): prints each
// event with its values on standard output and keeps the printed lines for tests to read.
using System;
using System.Collections.Generic;

public static class Analytics
{
	/// <summary>Every event logged, as printed: its name, then name=value for each value.</summary>
	public static readonly List<string> Logged = new List<string>();

	public static void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		string line = eventName;
		foreach (KeyValuePair<string, string> p in parameters)
			line += " " + p.Key + "=" + p.Value;
		Logged.Add(line);
		Console.WriteLine("analytics: " + line);
	}
}
