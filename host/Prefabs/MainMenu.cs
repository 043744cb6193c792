/*
 * Builds the main menu prefab and registers it under Resources "UI/MainMenu", then fills in parts
 * of Panels.Controller: the login reward panel, the tutorial pages and the tutorial hint panels.
 * Because of `using static Build`, an unqualified Sprite, Label or Button here is Build's helper,
 * so each Sprite shows the sprite named after its own object. Menu reads Menus.ThemeList, and Make
 * writes into Panels.Controller's arrays, so both of those must already be built. LoginReward,
 * TutorialHints and TutorialPages each end by passing their object to Build.Prefab; Menu returns
 * its root for registration without doing so.
 */
using System.Reflection;
using UnityEngine;
using static Build;

/// <summary>
/// The main menu and what it opens. The main menu prefab (Resources "UI/MainMenu", shown by the main
/// menu module) holds the menu itself ("Menu", tagged MainMenu: CSMainMenuControlScript with the
/// angels, Play, coupon, collect and the two store buttons) and, beside it, the accessory buttons that stay while
/// other menus open ("AccessoryButton", tagged AccessoryButton: back, missions, coin labels). Also
/// the controller's login reward panel and tutorial pages (sub-panels LOGINREWARD_PANEL and
/// TUTORIAL_PANEL) and its tutorial hint panels (m_TutorialPanel). Make after Panels and Menus.
/// </summary>
public static class MainMenu
{
	public static void Make()
	{
		Resources.Register("UI/MainMenu", Menu());
		// Indexes m_SubPanels by casting PANEL_TYPE to int, so the array must already exist and be
		// long enough for both indices, or these lines throw.
		Panels.Controller.m_SubPanels[(int)CSGlobalDefineScript.PANEL_TYPE.LOGINREWARD_PANEL] = LoginReward();
		Panels.Controller.m_SubPanels[(int)CSGlobalDefineScript.PANEL_TYPE.TUTORIAL_PANEL] = TutorialPages();
		Panels.Controller.m_TutorialPanel = TutorialHints();
	}

	static GameObject Menu()
	{
		GameObject root = Build.Go("MainMenu");

		// Menu and AccessoryButton are siblings under the root, so moving or fading the menu
		// object leaves the accessory buttons where they are.
		CSMainMenuControlScript menu = Build.Go<CSMainMenuControlScript>("Menu", root.transform, "MainMenu");
		menu.transform.localPosition = new Vector3(0f, 0f, 30f);
		// Build.Sprite names the sprite after the object, so this shows the sprite "Angel1", and
		// likewise Angel2 and Angel3.
		menu.m_Angel1 = Sprite("Angel1", menu.transform, new Vector3(0f, -60f, 0f));
		menu.m_Angel2 = Sprite("Angel2", menu.transform, new Vector3(-200f, -80f, 0f));
		menu.m_Angel3 = Sprite("Angel3", menu.transform, new Vector3(200f, -80f, 0f));
		// The buttons wait off screen on the right; MainButtonFadeIn slides them to x 250.
		menu.m_PlayButton = MenuButton("PlayButton", menu.transform, 150f);
		menu.m_CouponButton = MenuButton("CouponButton", menu.transform, 50f);
		menu.m_CollectButton = MenuButton("CollectButton", menu.transform, -50f);
		// The badge is a child of the coupon button at offset (60, 30), so it travels with the
		// button as it slides in.
		menu.m_CouponNotification = Sprite("CouponBadge", menu.m_CouponButton.transform, new Vector3(60f, 30f, 0f)).gameObject;

		// Play is wired to the theme list object rather than to a PANEL_TYPE, and gets the Menu
		// child, not the whole root, as its m_MenuRoot.
		CSCallSubPanelScript play = menu.m_PlayButton.AddComponent<CSCallSubPanelScript>();
		play.m_StageMenu = Menus.ThemeList;
		play.m_MenuRoot = menu.gameObject;
		menu.m_CouponButton.AddComponent<CSCouponButton>().m_MenuRoot = menu.gameObject;
		// Both store buttons sit at y -250, below the angels at y -60 and -80, at x -100 and 100.
		StoreButton("BikiniStoreButton", menu, CSGlobalDefineScript.PANEL_TYPE.BIKINISTORE_PANEL, -100f);
		StoreButton("SwimringStoreButton", menu, CSGlobalDefineScript.PANEL_TYPE.SWIMRINGSTORE_PANEL, 100f);

		CSAccessoryButtonPanelControlScript accessory = Build.Go<CSAccessoryButtonPanelControlScript>("AccessoryButton", root.transform, "AccessoryButton");
		GameObject back = Build.Button("BackButton", accessory.transform);
		back.transform.localPosition = new Vector3(-420f, 270f, 0f);
		// The back button lives under the accessory panel but is handed the Menu object, not the
		// accessory panel.
		back.AddComponent<CSExitButtonScript>().m_MenuRoot = menu.gameObject;
		GameObject mission = Build.Button("MissionButton", accessory.transform);
		mission.transform.localPosition = new Vector3(-300f, 270f, 0f);
		mission.AddComponent<CSCallSubPanelScript>().m_PanelType = CSGlobalDefineScript.PANEL_TYPE.TASK_PANEL;
		// The mission badge is parented to the mission button but stored on the menu controller,
		// which is what shows or hides it.
		menu.m_MissionNotification = Sprite("MissionBadge", mission.transform, new Vector3(40f, 30f, 0f)).gameObject;
		GameObject coins = Coins("Coins", accessory.transform, new Vector3(200f, 270f, 0f), CSGoldInfoScript.COIN_TYPE.GAMEGOLD);
		GameObject childhoodCoins = Coins("ChildhoodCoins", accessory.transform, new Vector3(380f, 270f, 0f), CSGoldInfoScript.COIN_TYPE.CHILDHOODGOLD);
		// The order here is the order m_Buttons holds: back, mission, game coins, childhood coins.
		accessory.m_Buttons = new GameObject[] { back, mission, coins, childhoodCoins };

		return root;
	}

	/// <summary>A store button under the angels: its store's sub-panel, while the menu slides away.</summary>
	static void StoreButton(string name, CSMainMenuControlScript menu, CSGlobalDefineScript.PANEL_TYPE type, float x)
	{
		CSCallSubPanelScript store = Build.Button(name, menu.transform, new Vector3(x, -250f, 0f)).AddComponent<CSCallSubPanelScript>();
		store.m_PanelType = type;
		store.m_MenuRoot = menu.gameObject;
	}

	static GameObject MenuButton(string name, Transform parent, float y)
	{
		GameObject button = Build.Button(name, parent);
		// Every menu button starts at x 800, and only y differs: Play 150, Coupon 50, Collect -50,
		// 100 apart.
		button.transform.localPosition = new Vector3(800f, y, 0f);
		button.AddComponent<CSResetPositionScript>();
		return button;
	}

	static GameObject Coins(string name, Transform parent, Vector3 position, CSGoldInfoScript.COIN_TYPE type)
	{
		UILabel label = Build.Go<UILabel>(name, parent);
		label.transform.localPosition = position;
		// The same label setup serves both currencies; only m_CoinType differs, GAMEGOLD at x 200
		// and CHILDHOODGOLD at x 380.
		label.gameObject.AddComponent<CSGoldInfoScript>().m_CoinType = type;
		return label.gameObject;
	}

	/// <summary>
	/// The seven day tiles in a clipped strip, 330 apart, over the four groups of seven rewards;
	/// the close button (shared by the tiles) is enabled once today's reward has popped up.
	/// </summary>
	static GameObject LoginReward()
	{
		CSLoginRewardControlScript panel = Build.Go<CSLoginRewardControlScript>("LoginRewardPanel");
		// z -10 puts the panel well below the menu's z 30 and the tutorial hints' z -5.
		panel.transform.localPosition = new Vector3(0f, 0f, -10f);
		panel.m_MyPanel = panel.gameObject.AddComponent<UIPanel>();
		Sprite("UILoginRewardTitle", panel.transform, new Vector3(0f, 220f, 0f));

		panel.m_SceondPanel = Build.Go<UIPanel>("Frame", panel.transform);
		GameObject close = Build.Button("CloseButton", panel.m_SceondPanel.transform);
		close.transform.localPosition = new Vector3(380f, 220f, 0f);
		close.AddComponent<CSExitButtonScript>();

		panel.m_ItemPanel = Build.Go<UIPanel>("Items", panel.transform);
		panel.m_ItemPanel.transform.localPosition = new Vector3(0f, 0f, -1f);
		// The clip window is centred on the strip's origin and 330 wide, equal to the tile
		// spacing, so as built only Day1 at x 0 falls inside it; Day2 at x 330 lies outside.
		panel.m_ItemPanel.clipRange = new Vector4(0f, 0f, 330f, 300f);
		panel.m_RewardItemScript = new CSLoginRewardItemScript[7];
		for (int i = 0; i < 7; i++)
		{
			CSLoginRewardItemScript tile = Build.Go<CSLoginRewardItemScript>("Day" + (i + 1), panel.m_ItemPanel.transform);
			tile.transform.localPosition = new Vector3(330f * i, 0f, 0f);
			tile.m_ItemIcon = Sprite("Icon", tile.transform, new Vector3(0f, 30f, 0f));
			tile.m_Count = Build.Go<UILabel>("Count", tile.transform);
			tile.m_Count.transform.localPosition = new Vector3(0f, -80f, 0f);
			tile.m_Marked = Sprite("UIMarked", tile.transform, new Vector3(0f, 0f, -1f));
			// Every tile points at the one close button built above, so any tile can enable it.
			tile.m_CloseButton = close.GetComponent<UIButton>();
			tile.m_RewardNotification = Panels.Notification;
			panel.m_RewardItemScript[i] = tile;
		}

		// Each of the four groups holds exactly seven entries, one per tile, and each ends with a
		// swimsuit or swimring on the seventh day.
		panel.m_Array = new CSLoginRewardControlScript.RewardDataArray[]
		{
			Group(Coin(100), Coin(200), Item(CSGlobalDefineScript.ITEM_TYPE.ITEM_WING, 1), Coin(300), ChildhoodCoin(1),
				Swimring(CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_02, 1), Bikini(CSGlobalDefineScript.BIKINI_TYPE.BIKINI_04, 1)),
			Group(Coin(150), Item(CSGlobalDefineScript.ITEM_TYPE.ITEM_BUBBLE, 1), Coin(250), Item(CSGlobalDefineScript.ITEM_TYPE.ITEM_MAGNETE, 1),
				Coin(400), ChildhoodCoin(2), Swimring(CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_03, 1)),
			Group(Coin(200), Item(CSGlobalDefineScript.ITEM_TYPE.ITEM_WING, 2), Coin(300), Item(CSGlobalDefineScript.ITEM_TYPE.ITEM_BUBBLE, 2),
				Coin(500), ChildhoodCoin(2), Bikini(CSGlobalDefineScript.BIKINI_TYPE.BIKINI_05, 1)),
			Group(Coin(300), Item(CSGlobalDefineScript.ITEM_TYPE.ITEM_MAGNETE, 2), Coin(400), Item(CSGlobalDefineScript.ITEM_TYPE.ITEM_WING, 3),
				Coin(600), ChildhoodCoin(3), Swimring(CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_04, 1)),
		};
		return Build.Prefab(panel.gameObject);
	}

	static CSLoginRewardControlScript.RewardDataArray Group(params CSLoginRewardControlScript.RewardData[] days)
	{
		CSLoginRewardControlScript.RewardDataArray group = new CSLoginRewardControlScript.RewardDataArray();
		// The params array itself becomes m_DataArray; it is not copied.
		group.m_DataArray = days;
		return group;
	}

	static CSLoginRewardControlScript.RewardData Reward(CSGlobalDefineScript.REWARD_TYPE type, int count)
	{
		// Only type and count are set here; the Item, Bikini and Swimring helpers then fill the
		// one type field that matches, and the other type fields keep their defaults.
		CSLoginRewardControlScript.RewardData data = new CSLoginRewardControlScript.RewardData();
		data.m_Type = type;
		data.m_Count = count;
		return data;
	}

	static CSLoginRewardControlScript.RewardData Coin(int count) { return Reward(CSGlobalDefineScript.REWARD_TYPE.COIN, count); }

	static CSLoginRewardControlScript.RewardData ChildhoodCoin(int count) { return Reward(CSGlobalDefineScript.REWARD_TYPE.CHILDHOOD_COIN, count); }

	static CSLoginRewardControlScript.RewardData Item(CSGlobalDefineScript.ITEM_TYPE type, int count)
	{
		CSLoginRewardControlScript.RewardData data = Reward(CSGlobalDefineScript.REWARD_TYPE.ITEM, count);
		data.m_ItemType = type;
		return data;
	}

	static CSLoginRewardControlScript.RewardData Bikini(CSGlobalDefineScript.BIKINI_TYPE type, int count)
	{
		CSLoginRewardControlScript.RewardData data = Reward(CSGlobalDefineScript.REWARD_TYPE.BIKINI, count);
		data.m_BikiniType = type;
		return data;
	}

	static CSLoginRewardControlScript.RewardData Swimring(CSGlobalDefineScript.SWIMRING_TYPE type, int count)
	{
		CSLoginRewardControlScript.RewardData data = Reward(CSGlobalDefineScript.REWARD_TYPE.SWIMRING, count);
		data.m_SwimringType = type;
		return data;
	}

	/// <summary>
	/// One hint panel per public UIPanel field of CSTutorialStepScript, named after the field, each
	/// showing its hint sprite.
	/// </summary>
	static GameObject TutorialHints()
	{
		CSTutorialStepScript hints = Build.Go<CSTutorialStepScript>("TutorialHints");
		hints.transform.localPosition = new Vector3(0f, 0f, -5f);
		foreach (FieldInfo field in typeof(CSTutorialStepScript).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// Fields of any other type are left as they are.
			if (field.FieldType != typeof(UIPanel))
				continue;
			// Substring(2) drops the first two characters of the field name, so a field m_X gives
			// a panel named X showing the sprite UIHintX; a field name shorter than two characters
			// would throw.
			string name = field.Name.Substring(2);
			UIPanel panel = Build.Go<UIPanel>(name, hints.transform);
			Sprite("UIHint" + name, panel.transform, Vector3.zero);
			// The value is set on this instance through reflection, so a newly added public
			// UIPanel field gets a panel with no change here.
			field.SetValue(hints, panel);
		}
		return Build.Prefab(hints.gameObject);
	}

	/// <summary>
	/// Four pages on a grid inside a dragged panel ("Scroll"), placed as the pages place themselves
	/// (page i > 0 at 2i times the right anchor, plus 50), their page dots, the screen-side anchors
	/// the pages copy, and the close button.
	/// </summary>
	static GameObject TutorialPages()
	{
		CSTutorialControlScript control = Build.Go<CSTutorialControlScript>("TutorialPages");
		control.transform.localPosition = new Vector3(0f, 0f, -10f);
		control.gameObject.AddComponent<UIPanel>();
		// The six anchors sit at x -400 or 400 and y -250, 0 or 250; the pages' own anchors copy
		// these positions.
		control.m_LeftAnchor = Place("LeftAnchor", control.transform, new Vector3(-400f, 0f, 0f));
		control.m_LeftTopAnchor = Place("LeftTopAnchor", control.transform, new Vector3(-400f, 250f, 0f));
		control.m_LeftBottomAnchor = Place("LeftBottomAnchor", control.transform, new Vector3(-400f, -250f, 0f));
		control.m_RightAnchor = Place("RightAnchor", control.transform, new Vector3(400f, 0f, 0f));
		control.m_RightTopAnchor = Place("RightTopAnchor", control.transform, new Vector3(400f, 250f, 0f));
		control.m_RightBottomAnchor = Place("RightBottomAnchor", control.transform, new Vector3(400f, -250f, 0f));

		Transform scroll = Build.Go<UIPanel>("Scroll", control.transform).transform;
		// Pages go under Grid, which sits inside the Scroll panel, so UICenterOnChild centres on
		// one of the pages.
		control.m_CenterOnChild = Build.Go<UICenterOnChild>("Grid", scroll);
		Transform dots = Build.Go("Dots", control.transform).transform;
		dots.localPosition = new Vector3(0f, -280f, 0f);
		control.m_PageArray = new GameObject[4];
		control.m_PageCheckArray = new UICheckbox[4];
		for (int i = 0; i < 4; i++)
		{
			CSTutorialPageScript page = Build.Go<CSTutorialPageScript>("Page" + (i + 1), control.m_CenterOnChild.transform);
			// With RightAnchor at x 400, page 1 lands at 400 × 2 × 1 + 50 = 850, page 2 at 1650
			// and page 3 at 2450, while page 0 stays at the origin.
			page.transform.localPosition = i == 0 ? Vector3.zero : control.m_RightAnchor.localPosition * 2 * i + new Vector3(50f, 0f, 0f);
			page.m_Index = i;
			page.m_TutorialControlScript = control;
			Sprite("UITutorialPage" + (i + 1), page.transform, Vector3.zero);
			page.m_LeftAnchor = Build.Go<UIAnchor>("Left", page.transform);
			page.m_RightAnchor = Build.Go<UIAnchor>("Right", page.transform);
			control.m_PageArray[i] = page.gameObject;

			UICheckbox dot = Build.Go<UICheckbox>("Dot" + (i + 1), dots);
			// 40i - 60 gives dots at -60, -20, 20 and 60, centred on the Dots object; only the
			// first dot starts checked, matching page 0.
			dot.transform.localPosition = new Vector3(40f * i - 60f, 0f, 0f);
			dot.isChecked = i == 0;
			control.m_PageCheckArray[i] = dot;
		}

		GameObject close = Build.Button("CloseButton", control.transform);
		close.transform.localPosition = new Vector3(420f, 270f, 0f);
		// The close button is handed the whole tutorial object as its m_Root.
		close.AddComponent<CSTutorialButtonScript>().m_Root = control.gameObject;
		return Build.Prefab(control.gameObject);
	}

	static Transform Place(string name, Transform parent, Vector3 position)
	{
		Transform t = Build.Go(name, parent).transform;
		t.localPosition = position;
		return t;
	}
}
