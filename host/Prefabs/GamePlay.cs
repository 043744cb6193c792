using System;
using UnityEngine;

/// <summary>
/// Game play, as the engine would load it: the game-play module's script (on Startup's module
/// object), the follow camera on the main camera, the scene manager (tagged SceneManager) with the
/// stage prefab, the player (tagged GamePlayer, on the PLAYER layer) carrying the angel (tagged
/// Angel), the effect prefabs (Resources "Effect/NAME", placeholders) and the game-play screens
/// (Resources "UI/HUD", "UI/SelectPhoto", "UI/Result").
/// The stage runs along +z from its StartPoint at the origin: ground boxes on the GROUND layer in
/// three lanes (x -2, 0, 2; the A and D keys change lane) stepping down, a hole in the right lane at
/// z 50 to 60, and the finish line at z 85. The middle lane holds three gold coins and an octopus
/// (a bad item); the left lane a magnet, a bubble and a jellyfish; the right lane two gold coins.
/// Make after Startup.
/// </summary>
public static class GamePlay
{
	public static void Make()
	{
		Startup.Modules[(int)CSGlobalDefineScript.GAMEMODULE_TYPE.GAMEPLAY_MODULE].AddComponent<CSGamePlayModule>();
		GameObject.FindGameObjectWithTag("MainCamera").AddComponent<CSFollowCameraScript>();

		CSSceneManagerScript manager = Build.Go<CSSceneManagerScript>("SceneManager", null, "SceneManager");
		manager.m_Stages = new GameObject[] { Stage() };

		Player();

		foreach (string effect in Enum.GetNames(typeof(CSEffectManagerScript.EFFECT)))
			Resources.Register("Effect/" + effect, Build.Go(effect));

		Resources.Register("UI/HUD", HUD());
		Resources.Register("UI/SelectPhoto", SelectPhoto());
		Resources.Register("UI/Result", Result());
	}

	static GameObject Stage()
	{
		GameObject stage = Build.Go("Stage");
		Build.Go("StartPoint", stage.transform);

		Ground(stage.transform, "Ground1", new Vector3(0f, -0.5f, 7.5f), new Vector3(6f, 1f, 25f));
		Ground(stage.transform, "Ground2", new Vector3(0f, -1.5f, 35f), new Vector3(6f, 1f, 30f));
		// Beside the hole in the right lane.
		Ground(stage.transform, "Ground3", new Vector3(-1f, -1.5f, 55f), new Vector3(4f, 1f, 10f));
		Ground(stage.transform, "Ground4", new Vector3(0f, -2.5f, 77.5f), new Vector3(6f, 1f, 35f));

		GameObject gold = Skin("GoldSkin");
		GameObject item = Skin("ItemSkin");
		GameObject bad = Skin("BadItemSkin");
		Obstacle(stage.transform, CSObstacleScript.OBSTACLE_TYPE.GOLD, gold, new Vector3(0f, 0.5f, 6f));
		Obstacle(stage.transform, CSObstacleScript.OBSTACLE_TYPE.GOLD, gold, new Vector3(0f, 0.5f, 9f));
		Obstacle(stage.transform, CSObstacleScript.OBSTACLE_TYPE.GOLD, gold, new Vector3(0f, 0.5f, 12f));
		Obstacle(stage.transform, CSObstacleScript.OBSTACLE_TYPE.MAGNET, item, new Vector3(-2f, -0.5f, 24f));
		Obstacle(stage.transform, CSObstacleScript.OBSTACLE_TYPE.GOLD, gold, new Vector3(2f, -0.5f, 30f));
		Obstacle(stage.transform, CSObstacleScript.OBSTACLE_TYPE.GOLD, gold, new Vector3(2f, -0.5f, 33f));
		Obstacle(stage.transform, CSObstacleScript.OBSTACLE_TYPE.BUBBLE, item, new Vector3(-2f, -0.5f, 36f));
		Obstacle(stage.transform, CSObstacleScript.OBSTACLE_TYPE.OCTOPUS, bad, new Vector3(0f, -0.5f, 40f));
		Obstacle(stage.transform, CSObstacleScript.OBSTACLE_TYPE.JELLYFISH, bad, new Vector3(-2f, -0.5f, 44f));

		GameObject finish = Build.Go("FinishLine", stage.transform);
		finish.transform.localPosition = new Vector3(0f, -1f, 85f);
		BoxCollider line = finish.AddComponent<BoxCollider>();
		line.size = new Vector3(6f, 4f, 1f);
		line.isTrigger = true;
		finish.AddComponent<CSFinishLineScript>();

		return Build.Prefab(stage);
	}

	static void Ground(Transform stage, string name, Vector3 center, Vector3 size)
	{
		GameObject ground = Build.Go(name, stage);
		ground.layer = (int)CSGlobalDefineScript.LAYER.GROUND;
		ground.transform.localPosition = center;
		ground.AddComponent<BoxCollider>().size = size;
	}

	/// <summary>An obstacle's look: a mesh with a trigger box, which the obstacle makes its sub collider.</summary>
	static GameObject Skin(string name)
	{
		GameObject skin = Build.Go(name);
		skin.AddComponent<MeshFilter>();
		skin.AddComponent<Renderer>();
		skin.AddComponent<BoxCollider>().isTrigger = true;
		return Build.Prefab(skin);
	}

	static void Obstacle(Transform stage, CSObstacleScript.OBSTACLE_TYPE type, GameObject skin, Vector3 position)
	{
		CSObstacleScript obstacle = Build.Go<CSObstacleScript>(type.ToString(), stage);
		obstacle.transform.localPosition = position;
		obstacle.m_type = type;
		if (type == CSObstacleScript.OBSTACLE_TYPE.GOLD)
			obstacle.m_creativeSkinPrefab = obstacle.m_artSkinPrefab = obstacle.m_moeSkinPrefab = obstacle.m_sexySkinPrefab = skin;
		else
			obstacle.m_skinPrefab = skin;
	}

	/// <summary>
	/// The player: a box on the PLAYER layer sliding on the ground, its magnet box, its water spray
	/// and the angel with a model per angel (pose clips, a swimsuit texture) and a swimring per type.
	/// </summary>
	static void Player()
	{
		GameObject player = Build.Go("GamePlayer", null, "GamePlayer");
		player.layer = (int)CSGlobalDefineScript.LAYER.PLAYER;
		BoxCollider body = player.AddComponent<BoxCollider>();
		body.center = new Vector3(0f, 0.5f, 0f);
		CSSlidingScript sliding = player.AddComponent<CSSlidingScript>();
		CSBuffScript buff = player.AddComponent<CSBuffScript>();
		player.AddComponent<CSCheckOutOfBoundsScript>();

		sliding.m_WaterSpark = Build.Go("WaterSpark", player.transform);
		GameObject magnet = Build.Go("Magnet", player.transform);
		magnet.layer = (int)CSGlobalDefineScript.LAYER.MAGNET_COLLIDER;
		BoxCollider pull = magnet.AddComponent<BoxCollider>();
		pull.center = new Vector3(0f, 0.5f, 0f);
		pull.size = new Vector3(10f, 3f, 6f);
		pull.isTrigger = true;
		magnet.SetActive(false);
		buff.m_MagnetCollider = magnet;

		CSAngelScript angel = Build.Go<CSAngelScript>("Angel", player.transform, "Angel");
		string[] angels = Enum.GetNames(typeof(CSGlobalDefineScript.ANGEL_TYPE));
		angel.m_AngelModels = new GameObject[angels.Length];
		for (int i = 0; i < angels.Length; i++)
		{
			GameObject model = Build.Go(angels[i], angel.transform);
			model.AddComponent<Renderer>();
			Animation animation = model.AddComponent<Animation>();
			foreach (string pose in new string[] { CSAngelScript.READY_POSE, CSAngelScript.SELECT_POSE, CSAngelScript.SLIDE_POSE, CSAngelScript.RUN_POSE, CSAngelScript.FAIL_POSE })
			{
				AnimationClip clip = new AnimationClip();
				clip.name = pose;
				clip.wrapMode = (pose == CSAngelScript.FAIL_POSE) ? WrapMode.ClampForever : WrapMode.Loop;
				animation.AddClip(clip, pose);
			}
			angel.m_AngelModels[i] = model;
		}
		string[] rings = Enum.GetNames(typeof(CSGlobalDefineScript.SWIMRING_TYPE));
		angel.m_Swimrings = new GameObject[rings.Length];
		for (int i = 0; i < rings.Length; i++)
			angel.m_Swimrings[i] = Build.Go(rings[i], angel.transform);
	}

	static UILabel Label(string name, Transform parent, string text, Vector3 position)
	{
		UILabel label = Build.Go<UILabel>(name, parent);
		label.text = text;
		label.transform.localPosition = position;
		return label;
	}

	static UISprite Sprite(string name, Transform parent, string sprite, Vector3 position)
	{
		UISprite widget = Build.Go<UISprite>(name, parent);
		widget.spriteName = sprite;
		widget.transform.localPosition = position;
		return widget;
	}

	/// <summary>Coins, score and combo at the top, the fail sign, the hint, the item buttons, the free camera switch and the coin sparks.</summary>
	static GameObject HUD()
	{
		CSHUDScript hud = Build.Go<CSHUDScript>("HUD");
		hud.gameObject.AddComponent<UIPanel>();
		hud.m_CoinLabel = Label("Coins", hud.transform, "0", new Vector3(300f, 270f, 0f));
		hud.m_ScoreLabel = Label("Score", hud.transform, "0", new Vector3(0f, 270f, 0f));
		hud.m_ScoreLabel.gameObject.AddComponent<CSHUDScoreScript>();
		hud.m_ComboLabel = Label("Combo", hud.transform, "", new Vector3(0f, 200f, 0f));
		hud.m_Fail = Sprite("Fail", hud.transform, "FAIL", Vector3.zero).gameObject;
		hud.m_Hint = Label("Hint", hud.transform, "", new Vector3(0f, -200f, 0f));

		// The item buttons, in ITEM_TYPE order, each showing its icon and the count held.
		string[] icons = { "UIItemWing", "UIItemBubble", "UIItemMegnete" };
		hud.m_ItemButtons = new CSHUDItemButtonScript[icons.Length];
		for (int i = 0; i < icons.Length; i++)
		{
			CSHUDItemButtonScript item = Build.Button(icons[i], hud.transform, new Vector3(-400f, -100f - 80f * i, 0f)).AddComponent<CSHUDItemButtonScript>();
			item.m_ItemType = (CSGlobalDefineScript.ITEM_TYPE)i;
			item.m_Count = Label("Count", item.transform, "", new Vector3(40f, -30f, 0f));
			item.m_HUD = hud;
			hud.m_ItemButtons[i] = item;
		}

		GameObject free = Build.Button("FreeCameraSwitch", hud.transform);
		free.transform.localPosition = new Vector3(-400f, 270f, 0f);
		CSFreeCameraSwitchScript freeCamera = free.AddComponent<CSFreeCameraSwitchScript>();
		// The camera starts locked: the slider at 0.
		freeCamera.m_Slider = Build.Go<UISlider>("Slider", free.transform);
		freeCamera.m_Slider.sliderValue = 0f;

		CSSparkScript spark = Build.Go<CSSparkScript>("Spark", hud.transform);
		UISprite sparkSprite = Sprite("Spark", spark.transform, "SPARK", Vector3.zero);
		sparkSprite.gameObject.AddComponent<Rigidbody>();
		spark.m_Sparks = new GameObject[] { sparkSprite.gameObject };
		spark.m_BackupCount = 5;
		hud.m_Spark = spark;

		return hud.gameObject;
	}

	/// <summary>The referee's face and comment over three photos, each a panel holding a clickable photo.</summary>
	static GameObject SelectPhoto()
	{
		CSSelectPhotoControlScript control = Build.Go<CSSelectPhotoControlScript>("SelectPhoto");
		control.m_RefereeFace = Sprite("RefereeFace", control.transform, "", new Vector3(-300f, 200f, 0f));
		control.m_RefereeDesc = Label("RefereeDesc", control.transform, "", new Vector3(100f, 200f, 0f));
		control.m_PhotoRootArray = new UIPanel[3];
		control.m_SelectPhotoScript = new CSSelectPhotoScript[3];
		for (int i = 0; i < 3; i++)
		{
			UIPanel root = Build.Go<UIPanel>("Photo" + (i + 1), control.transform);
			root.transform.localPosition = new Vector3(-300f + 300f * i, -50f, 0f);
			GameObject button = Build.Button("Photo", root.transform);
			CSSelectPhotoScript photo = button.AddComponent<CSSelectPhotoScript>();
			photo.m_Photo = Build.Go<UITexture>("Picture", button.transform);
			photo.m_AttributeIcon = Sprite("Attribute", button.transform, "", new Vector3(0f, -120f, 0f));
			photo.m_RankIcon = Sprite("Rank", button.transform, "", new Vector3(0f, -160f, 0f));
			control.m_PhotoRootArray[i] = root;
			control.m_SelectPhotoScript[i] = photo;
		}
		return control.gameObject;
	}

	/// <summary>Five friend rows and the player's row waiting off screen on the right, the appreciation text and the Home button.</summary>
	static GameObject Result()
	{
		GameObject result = Build.Go("Result");
		result.AddComponent<UIPanel>();

		CSResultRankListScript list = Build.Go<CSResultRankListScript>("RankList", result.transform);
		string[] rows = { "Friend1", "Friend2", "Friend3", "Friend4", "Friend5", "Player" };
		list.m_Rows = new CSResultRankInfoScript[rows.Length];
		for (int i = 0; i < rows.Length; i++)
		{
			CSResultRankInfoScript row = Build.Go<CSResultRankInfoScript>(rows[i], list.transform);
			row.transform.localPosition = new Vector3(800f, 0f, -1f);
			row.m_RankType = (CSResultRankInfoScript.RANK_TYPE)i;
			row.m_PlayerPhoto = Build.Go<UITexture>("PlayerPhoto", row.transform);
			row.m_RankOrder = Label("RankOrder", row.transform, "", new Vector3(-300f, 0f, 0f));
			row.m_Score = Label("Score", row.transform, "", new Vector3(100f, 0f, 0f));
			row.m_Score.gameObject.AddComponent<CSHUDScoreScript>();
			row.m_RankStar1 = Sprite("RankStar1", row.transform, "STAR", new Vector3(250f, 0f, 0f));
			row.m_RankStar2 = Sprite("RankStar2", row.transform, "STAR", new Vector3(280f, 0f, 0f));
			row.m_RankStar3 = Sprite("RankStar3", row.transform, "STAR", new Vector3(310f, 0f, 0f));
			row.m_TempPhoto = Sprite("TempPhoto", row.transform, "TEMPPHOTO", new Vector3(-200f, 0f, 0f));
			list.m_Rows[i] = row;
		}

		CSCaptrueAppreciatScript appreciat = Build.Go<CSCaptrueAppreciatScript>("Appreciat", result.transform);
		appreciat.m_Appreciat = Label("Text", appreciat.transform, "The referee loves this photo!", new Vector3(0f, 250f, 0f));
		Build.Button("HomeButton", result.transform, new Vector3(380f, -240f, 0f)).AddComponent<CSHomeButtonScript>();

		return result;
	}
}
