using UnityEngine;

/// <summary>
/// Shared enums and counts. Enum values index the save arrays and their names are PlayerPrefs
/// keys, so every value must stay below its COUNT.
/// </summary>
public class CSGlobalDefineScript {

	public const int ANGEL_COUNT = 3;
	public const int BIKINI_COUNT = 9;
	public const int SWIMRING_COUNT = 6;
	public const int ITEM_COUNT = 3;
	public const int SCENE_COUNT = 9;
	/// <summary>
	/// Levels per theme; the tutorial theme uses only the first two.
	/// </summary>
	public const int LEVEL_COUNT = 4;
	/// <summary>
	/// One rank track per level of the four main themes (CSResultRankInfoScript.SceneOrder).
	/// </summary>
	public const int TRACK_COUNT = 16;

	/// <summary>
	/// Engine layer numbers.
	/// </summary>
	public enum LAYER {
		GROUND = 8,
		PLAYER = 9,
		OBSTACLECOLLIDER = 10,
		MAGNET_COLLIDER = 11,
	}

	/// <summary>
	/// One module per value; the value is the index ChangeModule takes (2 is game play).
	/// </summary>
	public enum GAMEMODULE_TYPE {
		INITIAL_MODULE = 0,
		MAINMENU_MODULE = 1,
		GAMEPLAY_MODULE = 2,
		FAIL_MODULE = 3,
		CONNECTSERVER_MODULE = 4,
	}

	/// <summary>
	/// Slots 0-2 and 7 hold no theme. Scenes 3 (the first main theme) and 8 (the tutorial) are
	/// always bought. The older names are the four main themes that are synced with the server.
	/// </summary>
	public enum SCENE_TYPE {
		SCENE_SEA = 3,
		SCENE_TITANIC = 4,
		SCENE_SKYPARK = 5,
		SCENE_SPACE = 6,
		SCENE_TUTORIAL = 8,
		TAIWAN = SCENE_SEA,
		CHIAWU = SCENE_TITANIC,
		GUAM = SCENE_SKYPARK,
		HAWAII = SCENE_SPACE,
	}

	public enum SOUNDEFFECT_TYPE {
		BUTTON01 = (int)CSGUISoundDefineScript.GUISOUND.BUTTON,
		SLIDE = (int)CSGUISoundDefineScript.GUISOUND.SLIDE,
	}

	public enum SOUND {
		ANGEL01_SCREAM = (int)CSGUISoundDefineScript.GUISOUND.ANGEL01_SCREAM,
	}

	/// <summary>
	/// Three packs of each item, in ITEM_TYPE order (entry = item * 3 + pack).
	/// </summary>
	public enum ITEMSTORE_TYPE {
		WING_PACK1 = 0,
		WING_PACK2,
		WING_PACK3,
		BUBBLE_PACK1,
		BUBBLE_PACK2,
		BUBBLE_PACK3,
		MAGNET_PACK1,
		MAGNET_PACK2,
		MAGNET_PACK3,
	}

	public enum LANGUAGE_TYPE {
		CHINESE = 0,
		ENGLISH = 1,
	}

	public enum ANGEL_TYPE {
		ANGEL_01 = 0,
		ANGEL_02,
		ANGEL_03,
	}

	public enum ITEMBUY_TYPE {
		PRESENT_TYPE = 0,
		BOTH_TYPE,
		RENTBUYBYCOIN_TYPE,
		RENTONLY_TYPE,
		BUYBYCOIN_TYPE,
		BUYBYCHCOIN_TYPE,
		ONLYBUY_TYPE,
	}

	public enum REWARD_TYPE {
		COIN = 0,
		CHILDHOOD_COIN,
		ITEM,
		BIKINI,
		SWIMRING,
	}

	/// <summary>
	/// BIKINI_01..03 are the outfits the three angels come with.
	/// </summary>
	public enum BIKINI_TYPE {
		BIKINI_01 = 0,
		BIKINI_02,
		BIKINI_03,
		BIKINI_04,
		BIKINI_05,
		BIKINI_06,
		BIKINI_07,
		BIKINI_08,
		BIKINI_09,
	}

	public enum SWIMRING_TYPE {
		SWIMRING_01 = 0,
		SWIMRING_02,
		SWIMRING_03,
		SWIMRING_04,
		SWIMRING_05,
		SWIMRING_06,
	}

	/// <summary>
	/// The older I_ names are the same slots: the rk, bu and ma keys of the save data are 0, 1, 2.
	/// </summary>
	public enum ITEM_TYPE {
		ITEM_WING = 0,
		ITEM_BUBBLE = 1,
		ITEM_MAGNETE = 2,
		I_ROCKET = ITEM_WING,
		I_BUBBLE = ITEM_BUBBLE,
		I_MAGNET = ITEM_MAGNETE,
	}

	public enum REFEREE_TYPE {
		REFEREE_BAKA = 0,
		REFEREE_KIMTAOTI,
		REFEREE_KINGFERS,
		REFEREE_SEANSEAN,
		REFEREE_YUZONE,
	}

	/// <summary>
	/// Lower is better; RANK_MAX means not played.
	/// </summary>
	public enum STARRNAK_TYPE {
		RANK_3STAR = 0,
		RANK_2STAR,
		RANK_1STAR,
		RANK_MAX,
	}

	public enum ATTRIBUTE_TYPE {
		SEXY = 0,
		MOE,
		ART,
		CREATIVE,
	}

	/// <summary>
	/// Sub-panels shown by CSPanelControllerScript.ShowSubPanel; the value indexes its prefabs.
	/// </summary>
	public enum PANEL_TYPE {
		LOGINREWARD_PANEL = 0,
		TASK_PANEL,
		TUTORIAL_PANEL,
		BIKINISTORE_PANEL,
		SWIMRINGSTORE_PANEL,
		ITEMSTORE_PANEL,
	}
}
