// Stand-in for the native message box plugin (a device dialog with one button): prints its title, text
// and button on standard output.
using System;

public static class MessageBox
{
	public static void Show(string title, string message, string buttonText)
	{
		Console.WriteLine("message box: " + title);
		if (message.Length > 0)
			Console.WriteLine("  " + message.Replace("\n", "\n  "));
		Console.WriteLine("  [" + buttonText + "]");
	}
}
