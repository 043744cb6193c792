using System.Collections.Generic;

/// <summary>
/// The game's side of the analytics service: each thing a player does that the menus log becomes one
/// event, with its values, handed to the analytics plugin. Types (angel, swimsuit, swimring) are logged
/// as their enum's number.
/// </summary>
public class CSFlurryEventHandler
{
	public static readonly CSFlurryEventHandler Instance = new CSFlurryEventHandler();

	/// <summary>
	/// A coin pack bought: the furthest main level unlocked (0-11 over themes 3-5), the coins of the
	/// pack's kind held after it, and the pack's identifier.
	/// </summary>
	public void Castle_Buy(int mainPlayLevel, int coins, string productIdentifier)
	{
		Log("Castle_Buy", "Level", mainPlayLevel, "Coins", coins, "Product", productIdentifier);
	}

	public void Chara_Buy(int angel)
	{
		Log("Chara_Buy", "Angel", angel);
	}

	public void SwimSuit_Rent(int bikini)
	{
		Log("SwimSuit_Rent", "SwimSuit", bikini);
	}

	public void SwimSuit_Buy(int bikini)
	{
		Log("SwimSuit_Buy", "SwimSuit", bikini);
	}

	/// <summary>
	/// A swimsuit worn in a run; preferred is whether its main attribute is the referee's preference.
	/// </summary>
	public void SwimSuit_Used(int bikini, bool preferred)
	{
		Log("SwimSuit_Used", "SwimSuit", bikini, "Preferred", preferred);
	}

	public void SwimRing_Rent(int swimring)
	{
		Log("SwimRing_Rent", "SwimRing", swimring);
	}

	public void SwimRing_Buy(int swimring)
	{
		Log("SwimRing_Buy", "SwimRing", swimring);
	}

	public void SwimRing_Used(int swimring)
	{
		Log("SwimRing_Used", "SwimRing", swimring);
	}

	public void Tutorial01_Start()
	{
		Log("Tutorial01_Start");
	}

	public void Tutorial02_Start()
	{
		Log("Tutorial02_Start");
	}

	public void Tutorial02_End()
	{
		Log("Tutorial02_End");
	}

	/// <summary>
	/// Logs the event with its values, given as name, value, name, value...
	/// </summary>
	private static void Log(string eventName, params object[] values)
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		for (int i = 0; i + 1 < values.Length; i += 2)
		{
			parameters.Add((string)values[i], values[i + 1].ToString());
		}
		Analytics.logEvent(eventName, parameters);
	}
}
