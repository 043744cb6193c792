// Stand-in for the device utility plugin for Android: the web view prints
// the address it was asked to show.
using System;

public static class EtceteraAndroid
{
	public static void showWebView(string url)
	{
		Console.WriteLine("web view: " + url);
	}
}
