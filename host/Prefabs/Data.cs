using UnityEngine;

/// <summary>
/// The scene objects that hold the game's data: the database (CSDataBaseScript, loads
/// src/Resources/DataBase.json in Awake) and the missions (CSMissionScript, loads
/// src/Resources/Mission.json and the saved mission record in Awake), then the mission panel.
/// Build after Panels: the panel goes into Panels.Controller.
/// </summary>
public static class Data
{
	public static void Make()
	{
		Build.Go<CSDataBaseScript>("DataBase");
		Build.Go<CSMissionScript>("Mission");
		Missions.Make();
	}
}
