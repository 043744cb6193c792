using System.IO;
using Xunit;

public class DataTests
{
	[Fact]
	public void ShippedFileLoadsIntoTheSceneDatabase()
	{
		Shell.Boot("--prefs", Path.GetTempFileName());
		CSDataBaseScript db = Shell.Find("DataBase").GetComponent<CSDataBaseScript>();
		Assert.Same(db, CSDataBaseScript.GetInstance());

		Assert.Equal(2, db.GetSceneData(CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL).m_LevelDataArray.Length);
		CSDataBaseScript.CSLevelData[] titanic = db.GetSceneData(CSGlobalDefineScript.SCENE_TYPE.SCENE_TITANIC).m_LevelDataArray;
		Assert.Equal(4, titanic.Length);
		// The theme opens after the last level of the one before; its later levels after their predecessor.
		Assert.Equal(CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA, titanic[0].m_PreSceneType);
		Assert.Equal(4, titanic[0].m_PreSceneLevel);
		Assert.Equal(CSGlobalDefineScript.SCENE_TYPE.SCENE_TITANIC, titanic[3].m_PreSceneType);
		Assert.Equal(3, titanic[3].m_PreSceneLevel);
		Assert.Equal(CSGlobalDefineScript.ATTRIBUTE_TYPE.SEXY, db.GetRefereeData(CSGlobalDefineScript.REFEREE_TYPE.REFEREE_SEANSEAN).m_Prefer);
		Assert.Equal(CSGlobalDefineScript.BIKINI_COUNT, db.m_BikiniDataArray.Length);
		Assert.Equal(CSGlobalDefineScript.SWIMRING_COUNT, db.m_SwimringDataArray.Length);

		// Slot 0 of the scenes holds no theme.
		Assert.Null(db.GetSceneData((CSGlobalDefineScript.SCENE_TYPE)0));
	}
}
