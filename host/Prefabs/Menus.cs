using UnityEngine;
using static Build;

/// <summary>
/// The theme list, the level menu and the character select menu, and the scene objects the
/// character select works with.
/// - ThemeList (prefab, tagged StageMenu, for the main menu's Play button): CSThemeListScript over
///   one theme row (CSThemeGroupScript with its CSThemeBuyButtonScript); the list clones the row per
///   theme.
/// - LevelMenu (prefab, Resources "UI/LevelMenu_Last", tagged LevelMenu): CSLevelMenuControlScript
///   with its level table, referee panel, rank group, buy button, lock group, the level button that opens the
///   character select ("GoButton"), and the stage menu pieces as the files join them
///   (CSLevelControlScript, CSThemeLockScript, CSSceneBuyButtonScript; nothing in the files calls
///   their Enable, so they wait inactive).
/// - CharacterSelectMenu (prefab, tagged CharacterSelectMenu): CSCharacterSelectMenuControlScript
///   with its tabs, the Home button, the three angel cards with their buy buttons, and plain swimsuit, swimring, item
///   and item count panels (their stores are built into them by the store area).
/// - In the scene: the preview camera (tagged AngelViewCamera, with Dummy and Dummy2) and the main
///   light (tagged MainLight) under the main camera.
/// Build after the main camera exists.
/// </summary>
public static class Menus
{
	public static GameObject ThemeList;
	public static GameObject LevelMenu;
	public static GameObject CharacterSelectMenu;
	public static UIPanel BikiniPanel;
	public static UIPanel SwimringPanel;
	public static UIPanel ItemPanel;

	public static void Make()
	{
		CharacterSelectMenu = CharacterSelect();
		LevelMenu = Levels(CharacterSelectMenu);
		Resources.Register("UI/LevelMenu_Last", LevelMenu);
		ThemeList = Themes();

		GameObject view = Build.Go("AngelViewCamera", null, "AngelViewCamera");
		view.transform.position = new Vector3(0f, 100f, -10f);
		view.AddComponent<Camera>().enabled = false;
		Build.Go("Dummy", view.transform).transform.localPosition = new Vector3(0f, -1f, 5f);
		Build.Go("Dummy2", view.transform).transform.localPosition = new Vector3(0f, -1.5f, 6f);

		GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		Build.Go("MainLight", mainCamera.transform, "MainLight");
	}

	/// <summary>
	/// The list and its first row; the rows are 130 apart.
	/// </summary>
	static GameObject Themes()
	{
		CSThemeListScript list = Build.Go<CSThemeListScript>("ThemeList", null, "StageMenu");
		list.transform.localPosition = new Vector3(0f, 0f, 20f);
		list.gameObject.AddComponent<UIPanel>();
		list.m_Offset = new Vector3(0f, -130f, 0f);

		GameObject row = Build.Button("Theme", list.transform);
		row.transform.localPosition = new Vector3(0f, 200f, 0f);
		CSThemeGroupScript theme = row.AddComponent<CSThemeGroupScript>();
		theme.m_ThemeButton = row.GetComponent<UIButton>();
		theme.m_ThemeIcon = Sprite("Icon", row.transform, new Vector3(-150f, 0f, 0f));
		theme.m_ThemeName = Label("Name", row.transform, new Vector3(0f, 20f, 0f));
		theme.m_LockGroup = Sprite("UILock", row.transform, new Vector3(150f, 0f, 0f)).gameObject;
		theme.m_BuyButton = Button("BuyButton", row.transform, new Vector3(150f, 0f, 0f));
		theme.m_BuyButton.AddComponent<CSThemeBuyButtonScript>().m_ThemeGroup = row;
		theme.m_Price = Label("Price", theme.m_BuyButton.transform, Vector3.zero);
		return Build.Prefab(list.gameObject);
	}

	static GameObject Levels(GameObject characterSelect)
	{
		CSLevelMenuControlScript menu = Build.Go<CSLevelMenuControlScript>("LevelMenu", null, "LevelMenu");
		menu.transform.localPosition = new Vector3(0f, 0f, 10f);
		menu.m_MyPanel = menu.gameObject.AddComponent<UIPanel>();
		menu.m_ScenePic = Sprite("ScenePic", menu.transform, new Vector3(0f, 150f, 0f));

		menu.m_LevelTableGroup = Build.Go<CSLevelTableGroupScript>("LevelTable", menu.transform);
		menu.m_LevelTableGroup.m_LevelTables = new CSLevelTableScript[CSGlobalDefineScript.LEVEL_COUNT];
		for (int i = 0; i < CSGlobalDefineScript.LEVEL_COUNT; i++)
		{
			GameObject button = Button("Level" + (i + 1), menu.m_LevelTableGroup.transform, new Vector3(160f * i - 240f, 0f, 0f));
			CSLevelTableScript table = button.AddComponent<CSLevelTableScript>();
			table.m_MyButton = button.GetComponent<UIButton>();
			table.m_Lock = Sprite("UILock", button.transform, Vector3.zero).gameObject;
			table.m_New = Sprite("UINew", button.transform, new Vector3(40f, 40f, 0f)).gameObject;
			table.m_LevelMenuControlScript = menu;
			menu.m_LevelTableGroup.m_LevelTables[i] = table;
		}

		menu.m_RefereeGroup = Referee("Referee", menu.transform, new Vector3(-200f, -170f, 0f)).gameObject;
		menu.m_RankGroup = Stars("RankGroup", menu.transform, new Vector3(200f, -130f, 0f)).gameObject;

		menu.m_BuyButton = Button("BuyButton", menu.transform, new Vector3(200f, -190f, 0f));
		CSLevelBuyButtonScript buy = menu.m_BuyButton.AddComponent<CSLevelBuyButtonScript>();
		buy.m_Price = Label("Price", menu.m_BuyButton.transform, Vector3.zero);
		buy.m_LevelMenu = menu;
		menu.m_LockGroup = Sprite("UILock", menu.transform, new Vector3(200f, -130f, 0f)).gameObject;

		Button("GoButton", menu.transform, new Vector3(380f, -240f, 0f)).AddComponent<CSLevelButtonScript>().m_CharacterSelectMenu = characterSelect;

		StagePieces(menu.gameObject, characterSelect);
		return menu.gameObject;
	}

	/// <summary>
	/// CSLevelControlScript with one slot per level (each a level button holding its buy button,
	/// picture, lock, rank and referee) and CSThemeLockScript with the theme's picture and buy
	/// button; both buy buttons send ChangeLevel to the level menu.
	/// </summary>
	static void StagePieces(GameObject stageMenu, GameObject characterSelect)
	{
		int n = CSGlobalDefineScript.LEVEL_COUNT;
		CSLevelControlScript control = Build.Go<CSLevelControlScript>("LevelControl", stageMenu.transform);
		control.m_RankText = new UILabel[n];
		control.m_Rank = new UILabel[n];
		control.m_BuyButton = new GameObject[n];
		control.m_Price = new UILabel[n];
		control.m_LockIcon = new GameObject[n];
		control.m_ScenePhoto = new UISprite[n];
		control.m_RefereePhoto = new UISprite[n];
		control.m_RankGroup = new GameObject[n];
		control.m_RefereeButton = new CSRefereeButtonScript[n];
		for (int i = 0; i < n; i++)
		{
			GameObject slot = Button("Level" + (i + 1), control.transform, new Vector3(200f * i - 300f, 0f, 0f));
			CSLevelButtonScript level = slot.AddComponent<CSLevelButtonScript>();
			level.m_Level = i + 1;
			level.m_CharacterSelectMenu = characterSelect;
			control.m_ScenePhoto[i] = Sprite("ScenePhoto", slot.transform, Vector3.zero);
			control.m_ScenePhoto[i].gameObject.AddComponent<CSLevelSceneSwitchScript>();
			control.m_LockIcon[i] = Sprite("UILock", slot.transform, Vector3.zero).gameObject;
			control.m_BuyButton[i] = Button("BuyButton", slot.transform, new Vector3(0f, -80f, 0f));
			CSSceneBuyButtonScript buy = control.m_BuyButton[i].AddComponent<CSSceneBuyButtonScript>();
			buy.m_Scene = level;
			buy.m_StageMenu = stageMenu;
			control.m_Price[i] = Label("Price", control.m_BuyButton[i].transform, Vector3.zero);
			control.m_RankGroup[i] = Stars("RankGroup", slot.transform, new Vector3(0f, -60f, 0f)).gameObject;
			control.m_RankText[i] = Label("RankText", slot.transform, new Vector3(0f, -100f, 0f));
			control.m_Rank[i] = Label("Rank", slot.transform, new Vector3(0f, -120f, 0f));
			// The referee photo is the head of the slot's referee button, which shows and hides with it.
			control.m_RefereeButton[i] = Referee("RefereeButton", slot.transform, new Vector3(0f, 80f, 0f));
			control.m_RefereePhoto[i] = control.m_RefereeButton[i].m_RefereeHead;
		}
		control.gameObject.SetActiveRecursively(false);

		CSThemeLockScript themeLock = Build.Go<CSThemeLockScript>("ThemeLock", stageMenu.transform);
		themeLock.m_ScenePhoto = Sprite("ScenePhoto", themeLock.transform, Vector3.zero);
		themeLock.m_ScenePhoto.gameObject.AddComponent<CSLevelSceneSwitchScript>();
		themeLock.m_BuyButton = Button("BuyButton", themeLock.transform, new Vector3(0f, -150f, 0f));
		CSSceneBuyButtonScript themeBuy = themeLock.m_BuyButton.AddComponent<CSSceneBuyButtonScript>();
		themeBuy.m_IsLevelButton = false;
		themeBuy.m_Theme = themeLock;
		themeBuy.m_StageMenu = stageMenu;
		themeLock.m_ScenePrice = Label("Price", themeLock.m_BuyButton.transform, Vector3.zero);
		themeLock.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// The referee panel (clicked at the tutorial's referee hint): head, ring, ring frame, dialog frame, name and text.
	/// </summary>
	static CSRefereeButtonScript Referee(string name, Transform parent, Vector3 position)
	{
		CSRefereeButtonScript referee = Build.Go<CSRefereeButtonScript>(name, parent);
		referee.transform.localPosition = position;
		referee.gameObject.AddComponent<BoxCollider>();
		referee.m_RefereeRingFrame = Sprite("UIRingFrame", referee.transform, Vector3.zero);
		referee.m_RefereeRing = Sprite("UIRing", referee.transform, Vector3.zero);
		referee.m_RefereeHead = Sprite("Head", referee.transform, Vector3.zero);
		referee.m_DialogFrame = Sprite("UIDialogFrame", referee.transform, new Vector3(150f, 0f, 0f));
		referee.m_RefereeName = Label("Name", referee.transform, new Vector3(100f, 30f, 0f));
		referee.m_RefereeDesc = Label("Desc", referee.transform, new Vector3(150f, -10f, 0f));
		return referee;
	}

	static CSRankGroupScript Stars(string name, Transform parent, Vector3 position)
	{
		CSRankGroupScript rank = Build.Go<CSRankGroupScript>(name, parent);
		rank.transform.localPosition = position;
		rank.m_Stars = new UISprite[3];
		for (int i = 0; i < 3; i++)
			rank.m_Stars[i] = Sprite("Star" + (i + 1), rank.transform, new Vector3(40f * i - 40f, 0f, 0f));
		return rank;
	}

	static GameObject CharacterSelect()
	{
		CSCharacterSelectMenuControlScript menu = Build.Go<CSCharacterSelectMenuControlScript>("CharacterSelectMenu", null, "CharacterSelectMenu");
		menu.transform.localPosition = new Vector3(0f, 1500f, 30f);
		menu.m_BikiniPreView = Sprite("BikiniPreView", menu.transform, new Vector3(300f, 150f, 0f));
		menu.m_SwimringPreView = Sprite("SwimringPreView", menu.transform, new Vector3(300f, 50f, 0f));

		Tab("AngelButton", menu, CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE.ANGEL, 200f);
		menu.m_BikiniButton = Tab("BikiniButton", menu, CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE.BIKINI, 110f);
		menu.m_SwimringButton = Tab("SwimringButton", menu, CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE.SWIMRING, 20f);
		menu.m_ItemButton = Tab("ItemButton", menu, CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE.ITEM, -70f);
		menu.m_PlayButton = Tab("PlayButton", menu, CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE.PLAY, -230f);
		Button("HomeButton", menu.transform, new Vector3(420f, 200f, 0f)).AddComponent<CSHomeButtonScript>().m_MenuRoot = menu.gameObject;

		menu.m_AngelPanel = Build.Go<UIPanel>("AngelPanel", menu.transform);
		for (int i = 0; i < CSGlobalDefineScript.ANGEL_COUNT; i++)
			AngelCard(menu.m_AngelPanel.transform, (CSGlobalDefineScript.ANGEL_TYPE)i, new Vector3(220f * i - 220f, 0f, 0f));
		BikiniPanel = menu.m_BikiniPanel = Build.Go<UIPanel>("BikiniPanel", menu.transform);
		SwimringPanel = menu.m_SwimringPanel = Build.Go<UIPanel>("SwimringPanel", menu.transform);
		ItemPanel = menu.m_ItemPanel = Build.Go<UIPanel>("ItemPanel", menu.transform);
		menu.m_ItemCountPanel = Build.Go<UIPanel>("ItemCountPanel", menu.transform);
		Stores.Make(BikiniPanel, SwimringPanel, ItemPanel);
		return Build.Prefab(menu.gameObject);
	}

	/// <summary>
	/// A tab on the left edge, its background sprite raised when it is the chosen one.
	/// </summary>
	static GameObject Tab(string name, CSCharacterSelectMenuControlScript menu, CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE type, float y)
	{
		GameObject tab = Button(name, menu.transform, new Vector3(-420f, y, 0f));
		CSCharacterSelectButtonScript script = tab.AddComponent<CSCharacterSelectButtonScript>();
		script.m_ButtonType = type;
		script.m_UIRoot = menu.gameObject;
		script.m_Background = Sprite("Background", tab.transform, Vector3.zero);
		return tab;
	}

	/// <summary>
	/// A card: picture, glow, name, background, lock, and the buy button with its price and prompt.
	/// </summary>
	static void AngelCard(Transform parent, CSGlobalDefineScript.ANGEL_TYPE type, Vector3 position)
	{
		int n = (int)type + 1;
		GameObject card = Button("Angel" + n, parent, position);
		CSCharacterSelectScript script = card.AddComponent<CSCharacterSelectScript>();
		script.m_AngelType = type;
		script.m_Background = Sprite("Background", card.transform, Vector3.zero);
		script.m_Glow = Sprite("UIGlow", card.transform, Vector3.zero);
		script.m_AngelPic = Sprite("UIAngel0" + n, card.transform, Vector3.zero);
		script.m_AngelName = Sprite("UIAngelName0" + n, card.transform, new Vector3(0f, -150f, 0f));
		script.m_LockRoot = Sprite("UILock", card.transform, Vector3.zero).gameObject;
		script.m_DialogRoot = Sprite("UIBuyDialog", card.transform, new Vector3(0f, 120f, 0f)).gameObject;
		script.m_BuyButton = Button("BuyButton", card.transform, new Vector3(0f, -100f, 0f));
		CSCharacterBuyScript buy = script.m_BuyButton.AddComponent<CSCharacterBuyScript>();
		buy.m_AngelType = type;
		buy.m_BuyPrice = Label("Price", script.m_BuyButton.transform, Vector3.zero);
	}
}
