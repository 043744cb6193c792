/// <summary>
/// Enumerations shared across the game: coin products for in-app purchase, mission reward kinds,
/// supported text languages, and, in the AnimationOrTween namespace, tween direction, enable and
/// disable conditions, and input triggers.
/// </summary>
public enum IAP_PRODUCT
{
	CHILDHOOD_COIN_1, 
	CHILDHOOD_COIN_5, 
	CHILDHOOD_COIN_10, 
	CHILDHOOD_COIN_25, 
	CHILDHOOD_COIN_50,
	GAME_COIN_1,
	GAME_COIN_5,
	GAME_COIN_10,
	GAME_COIN_25,
	GAME_COIN_50,
	
	/// <summary>
	/// Not a product: as the last entry it equals 10, the count of the entries above.
	/// </summary>
	MAX_PRODUCTS
}

public enum MISSION_REWARD
{
	NONE,
	COIN,
	CHILDHOODCOIN,
	ITEM, 
	BIKINI,
	SWIMRING,	
}

public enum STRING_LANGUAGE
{
	CHINESE_CHT = 0,
	CHINESE_CHS = 1,
	ENGLISH = 2,
	JAPANESE = 3,

	/// <summary>
	/// Follows JAPANESE = 3, so it equals 4, the number of languages.
	/// </summary>
	MAX_LANGUAGE
}

namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
