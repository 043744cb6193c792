using UnityEngine;
using static Build;

/// <summary>
/// The swimsuit, swimring and item stores, built into the character select menu's panels
/// (m_BikiniPanel, m_SwimringPanel, m_ItemPanel; Menus calls Make before it makes the menu a prefab).
/// Each store is its list script over the first row (child 0, filled in place) with the row prefab
/// the list clones for the other entries, one a frame, spaced by m_Offset.
/// - Swimsuit row (CSBikiniStoreItemScript): picture, name, the four attribute icons with their
///   "xN" labels, the rent button (price), the buy button (price, coin icon and frame), the rent
///   group (count left), the select button, the select marker and the get circle
///   (CSBikiniStoreItemGetScript, turns). The three buttons carry CSBikiniStoreSelectScript.
/// - Swimring row (CSSwimringStoreItemScript): the same with a text in place of the attributes;
///   the rent button sits mirrored below the buy button.
/// - Item row (CSItemStoreItemScript): icon, count, name, text and the childhood coin price; the row
///   is its buy button.
/// The swimsuit and swimring stores are also the sub-panels BIKINISTORE_PANEL and
/// SWIMRINGSTORE_PANEL of the panel controller: a panel with CSBikiniStoreControlScript /
/// CSSwimringStoreControlScript (slides in from the left on FadeIn, out and gone on FadeOut) over a
/// store of its own, shown by the main menu's store buttons.
/// </summary>
public static class Stores
{
	public static void Make(UIPanel bikiniPanel, UIPanel swimringPanel, UIPanel itemPanel)
	{
		GameObject bikiniRow = Build.Prefab(BikiniRow("BikiniItem", null));
		GameObject swimringRow = Build.Prefab(SwimringRow("SwimringItem", null));
		GameObject itemRow = Build.Prefab(ItemRow("Item", null));

		BikiniStore(bikiniPanel.transform, bikiniRow);
		SwimringStore(swimringPanel.transform, swimringRow);
		CSItemStoreScript items = Build.Go<CSItemStoreScript>("ItemStore", itemPanel.transform);
		items.gameObject.AddComponent<BoxCollider>();
		items.m_Item = itemRow;
		items.m_Offset = new Vector3(0f, -140f, 0f);
		ItemRow("Item", items.transform).transform.localPosition = new Vector3(0f, 250f, 0f);

		CSBikiniStoreControlScript bikiniControl = Build.Go<CSBikiniStoreControlScript>("BikiniStorePanel");
		bikiniControl.gameObject.AddComponent<UIPanel>();
		BikiniStore(bikiniControl.transform, bikiniRow);
		Panels.Controller.m_SubPanels[(int)CSGlobalDefineScript.PANEL_TYPE.BIKINISTORE_PANEL] = Build.Prefab(bikiniControl.gameObject);

		CSSwimringStoreControlScript swimringControl = Build.Go<CSSwimringStoreControlScript>("SwimringStorePanel");
		swimringControl.gameObject.AddComponent<UIPanel>();
		SwimringStore(swimringControl.transform, swimringRow);
		Panels.Controller.m_SubPanels[(int)CSGlobalDefineScript.PANEL_TYPE.SWIMRINGSTORE_PANEL] = Build.Prefab(swimringControl.gameObject);
	}

	static void BikiniStore(Transform parent, GameObject row)
	{
		CSBikiniStoreScript store = Build.Go<CSBikiniStoreScript>("BikiniStore", parent);
		store.gameObject.AddComponent<BoxCollider>();
		store.m_BikiniItem = row;
		store.m_Offset = new Vector3(0f, -160f, 0f);
		BikiniRow("BikiniItem", store.transform).transform.localPosition = new Vector3(0f, 250f, 0f);
	}

	static void SwimringStore(Transform parent, GameObject row)
	{
		CSSwimringStoreScript store = Build.Go<CSSwimringStoreScript>("SwimringStore", parent);
		store.gameObject.AddComponent<BoxCollider>();
		store.m_SwimringItem = row;
		store.m_Offset = new Vector3(0f, -160f, 0f);
		SwimringRow("SwimringItem", store.transform).transform.localPosition = new Vector3(0f, 250f, 0f);
	}

	static GameObject BikiniRow(string name, Transform parent)
	{
		CSBikiniStoreItemScript row = Build.Go<CSBikiniStoreItemScript>(name, parent);
		Sprite("UIFRAME", row.transform, Vector3.zero);
		row.m_BikiniPhoto = Sprite("Photo", row.transform, new Vector3(-300f, 0f, 0f));
		row.m_BikiniName = Label("Name", row.transform, new Vector3(-150f, 40f, 0f));
		row.m_MoeIcon = Sprite("UIMoe", row.transform, new Vector3(-180f, -20f, 0f));
		row.m_MoePlus = Label("MoePlus", row.transform, new Vector3(-150f, -20f, 0f));
		row.m_ArtIcon = Sprite("UIArt", row.transform, new Vector3(-110f, -20f, 0f));
		row.m_ArtPlus = Label("ArtPlus", row.transform, new Vector3(-80f, -20f, 0f));
		row.m_CreativeIcon = Sprite("UICreative", row.transform, new Vector3(-40f, -20f, 0f));
		row.m_CreativePlus = Label("CreativePlus", row.transform, new Vector3(-10f, -20f, 0f));
		row.m_SexyIcon = Sprite("UISexy", row.transform, new Vector3(30f, -20f, 0f));
		row.m_SexyPlus = Label("SexyPlus", row.transform, new Vector3(60f, -20f, 0f));

		row.m_RentGroup = Build.Go("RentGroup", row.transform);
		row.m_RentGroup.transform.localPosition = new Vector3(100f, 40f, 0f);
		row.m_RentCount = Label("RentCount", row.m_RentGroup.transform, Vector3.zero);

		row.m_RentButton = BikiniButton("RentButton", row, CSBikiniStoreSelectScript.BIKINIBUTTON_TYPE.RENT_TYPE, new Vector3(180f, 30f, 0f));
		row.m_RentPrice = Label("RentPrice", row.m_RentButton.transform, Vector3.zero);
		Sprite("UICOIN", row.m_RentButton.transform, new Vector3(-40f, 0f, 0f));

		row.m_BuyButton = BikiniButton("BuyButton", row, CSBikiniStoreSelectScript.BIKINIBUTTON_TYPE.BUY_TYPE, new Vector3(180f, -30f, 0f));
		row.m_BuyPrice = Label("BuyPrice", row.m_BuyButton.transform, Vector3.zero);
		row.m_BuyCoinFrame = Coin("CoinFrame", "UICHCoin_Line", row.m_BuyButton.transform);
		row.m_BuyCoinIcon = Coin("CoinIcon", "UICHCoin", row.m_BuyButton.transform);

		row.m_SelectButton = BikiniButton("SelectButton", row, CSBikiniStoreSelectScript.BIKINIBUTTON_TYPE.SELECT_TYPE, new Vector3(300f, 0f, 0f));
		row.m_SelectIcon = Sprite("UISelect", row.transform, new Vector3(300f, 40f, 0f)).gameObject;
		row.m_GetCircle = Sprite("UIGetCircle", row.transform, new Vector3(-300f, 0f, 0f)).gameObject;
		row.m_GetCircle.AddComponent<CSBikiniStoreItemGetScript>();
		return row.gameObject;
	}

	static UIButton BikiniButton(string name, CSBikiniStoreItemScript row, CSBikiniStoreSelectScript.BIKINIBUTTON_TYPE type, Vector3 position)
	{
		GameObject button = Button(name, row.transform, position);
		CSBikiniStoreSelectScript script = button.AddComponent<CSBikiniStoreSelectScript>();
		script.m_ButtonType = type;
		script.m_BikiniStoreItemScript = row;
		return button.GetComponent<UIButton>();
	}

	static GameObject SwimringRow(string name, Transform parent)
	{
		CSSwimringStoreItemScript row = Build.Go<CSSwimringStoreItemScript>(name, parent);
		Sprite("UIFRAME", row.transform, Vector3.zero);
		row.m_SwimringPhoto = Sprite("Photo", row.transform, new Vector3(-300f, 0f, 0f));
		row.m_SwimringName = Label("Name", row.transform, new Vector3(-150f, 40f, 0f));
		row.m_SwimringDesc = Label("Desc", row.transform, new Vector3(-150f, -20f, 0f));

		row.m_RentGroup = Build.Go("RentGroup", row.transform);
		row.m_RentGroup.transform.localPosition = new Vector3(100f, 40f, 0f);
		row.m_RentCount = Label("RentCount", row.m_RentGroup.transform, Vector3.zero);

		row.m_BuyButton = SwimringButton("BuyButton", row, CSSwimringStoreSelectScript.SWIMRINGBUTTON_TYPE.BUY_TYPE, new Vector3(180f, 30f, 0f));
		row.m_BuyPrice = Label("BuyPrice", row.m_BuyButton.transform, Vector3.zero);
		row.m_BuyCoinFrame = Coin("CoinFrame", "UICHCoin_Line", row.m_BuyButton.transform);
		row.m_BuyCoinIcon = Coin("CoinIcon", "UICHCoin", row.m_BuyButton.transform);

		// InitialItem puts it at the buy button's height mirrored.
		row.m_RentButton = SwimringButton("RentButton", row, CSSwimringStoreSelectScript.SWIMRINGBUTTON_TYPE.RENT_TYPE, new Vector3(180f, 0f, 0f));
		row.m_RentPrice = Label("RentPrice", row.m_RentButton.transform, Vector3.zero);
		Sprite("UICOIN", row.m_RentButton.transform, new Vector3(-40f, 0f, 0f));

		row.m_SelectButton = SwimringButton("SelectButton", row, CSSwimringStoreSelectScript.SWIMRINGBUTTON_TYPE.SELECT_TYPE, new Vector3(300f, 0f, 0f));
		row.m_SelectIcon = Sprite("UISelect", row.transform, new Vector3(300f, 40f, 0f)).gameObject;
		row.m_GetCircle = Sprite("UIGetCircle", row.transform, new Vector3(-300f, 0f, 0f)).gameObject;
		row.m_GetCircle.AddComponent<CSBikiniStoreItemGetScript>();
		return row.gameObject;
	}

	static UIButton SwimringButton(string name, CSSwimringStoreItemScript row, CSSwimringStoreSelectScript.SWIMRINGBUTTON_TYPE type, Vector3 position)
	{
		GameObject button = Button(name, row.transform, position);
		CSSwimringStoreSelectScript script = button.AddComponent<CSSwimringStoreSelectScript>();
		script.m_ButtonType = type;
		script.m_SwimringStoreItemScript = row;
		return button.GetComponent<UIButton>();
	}

	static GameObject ItemRow(string name, Transform parent)
	{
		CSItemStoreItemScript row = Build.Go<CSItemStoreItemScript>(name, parent);
		row.gameObject.AddComponent<BoxCollider>();
		row.gameObject.AddComponent<UIButton>();
		Sprite("UIFRAME", row.transform, Vector3.zero);
		row.m_ItemIcon = Sprite("Icon", row.transform, new Vector3(-300f, 0f, 0f));
		row.m_ItemCount = Label("Count", row.transform, new Vector3(-250f, -30f, 0f));
		row.m_ItemName = Label("Name", row.transform, new Vector3(-150f, 30f, 0f));
		row.m_ItemDesc = Label("Desc", row.transform, new Vector3(-150f, -20f, 0f));
		Sprite("UICHCoin", row.transform, new Vector3(200f, 0f, 0f));
		row.m_CHCoinCount = Label("CHCoinCount", row.transform, new Vector3(250f, 0f, 0f));
		return row.gameObject;
	}

	/// <summary>
	/// The buy button's coin (or frame): childhood coin unless InitialItem makes it a coin.
	/// </summary>
	static UISprite Coin(string name, string sprite, Transform button)
	{
		UISprite coin = Sprite(name, button, new Vector3(-40f, 0f, 0f));
		coin.spriteName = sprite;
		return coin;
	}
}
