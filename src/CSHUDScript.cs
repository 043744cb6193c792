using UnityEngine;
using System.Collections;

/// <summary>
/// The game-play HUD: the run's coins, score and combo, the player's items, the fail sign and the
/// tutorial hints. The game-play module shows it for a run; the statics act on the HUD on show, if any.
/// </summary>
public class CSHUDScript : MonoBehaviour
{
	public UILabel m_CoinLabel;
	public UILabel m_ScoreLabel;
	public UILabel m_ComboLabel;
	public GameObject m_Fail;
	public UILabel m_Hint;
	/// <summary>
	/// Sparks burst at the coin counter for every coin.
	/// </summary>
	public CSSparkScript m_Spark;
	public int m_SparkCount = 3;
	/// <summary>
	/// A coin's score; every 10 coins in a row add one more coin's worth, and DOUBLE_SCORE doubles it.
	/// </summary>
	public int m_CoinScore = 10;
	/// <summary>
	/// One button per item, in CSGlobalDefineScript.ITEM_TYPE order, shown while the player holds any.
	/// </summary>
	public CSHUDItemButtonScript[] m_ItemButtons;

	/// <summary>
	/// The buff each item starts, in CSGlobalDefineScript.ITEM_TYPE order.
	/// </summary>
	protected static readonly CSBuffScript.BUFF_TYPE[] m_ItemBuffs = { CSBuffScript.BUFF_TYPE.WING, CSBuffScript.BUFF_TYPE.BUBBLE, CSBuffScript.BUFF_TYPE.MAGNET };

	protected static CSHUDScript m_This;

	protected CSBuffScript m_Buff;

	void Awake()
	{
		m_This = this;
	}

	void OnDestroy()
	{
		if (m_This == this)
		{
			m_This = null;
		}
	}

	/// <summary>
	/// A new run: zeros shown, no combo, fail sign and hint hidden.
	/// </summary>
	public void Initial()
	{
		GameObject player = GameObject.FindGameObjectWithTag("GamePlayer");
		if (player != null)
		{
			m_Buff = player.GetComponent<CSBuffScript>();
		}

		m_ComboLabel.gameObject.SetActiveRecursively(false);
		m_Fail.SetActiveRecursively(false);
		m_Hint.gameObject.SetActiveRecursively(false);
		Refresh();
	}

	public static void AddCoin()
	{
		CSSaveDataScript.m_GameplayCoins++;
		CSSaveDataScript.m_GameplayCombo++;
		if (CSSaveDataScript.m_GameplayMaxCombo < CSSaveDataScript.m_GameplayCombo)
		{
			CSSaveDataScript.m_GameplayMaxCombo = CSSaveDataScript.m_GameplayCombo;
		}

		if (m_This == null)
		{
			return;
		}

		int score = m_This.m_CoinScore * (1 + CSSaveDataScript.m_GameplayCombo / 10);
		if (m_This.m_Buff != null && m_This.m_Buff.IsBuffExist(CSBuffScript.BUFF_TYPE.DOUBLE_SCORE))
		{
			score *= 2;
		}
		CSSaveDataScript.m_GameplayScore += score;

		m_This.Refresh();
		if (m_This.m_Spark != null)
		{
			Vector3 counter = m_This.m_CoinLabel.transform.localPosition;
			m_This.m_Spark.Sparking(m_This.m_SparkCount, counter, counter);
		}
	}

	/// <summary>
	/// The combo was broken (CSSaveDataScript.m_GameplayCombo is already 0): its counter goes.
	/// </summary>
	public static void DisableCombo()
	{
		if (m_This != null)
		{
			m_This.m_ComboLabel.gameObject.SetActiveRecursively(false);
		}
	}

	public static void EnableFail(bool enable)
	{
		if (m_This != null)
		{
			m_This.m_Fail.SetActiveRecursively(enable);
		}
	}

	/// <summary>
	/// Uses one of the player's items: its count goes down and is saved, and its buff starts.
	/// </summary>
	public void UseItem(CSGlobalDefineScript.ITEM_TYPE type)
	{
		CSSaveDataScript.m_ItemSaveArray[(int)type].m_Count--;
		CSSaveDataScript.SaveItem();
		m_Buff.AddBuff(m_ItemBuffs[(int)type], true);
		Refresh();
	}

	/// <summary>
	/// Shows the hint for time seconds. Only UI_POINTER.MAX (no pointer) exists.
	/// </summary>
	public static void TutorialHint(float time, string hint, CSTutorialHintScript.UI_POINTER pointer)
	{
		if (m_This != null)
		{
			m_This.StopAllCoroutines();
			m_This.StartCoroutine(m_This.ShowHint(time, hint));
		}
	}

	IEnumerator ShowHint(float time, string hint)
	{
		m_Hint.text = hint;
		m_Hint.gameObject.SetActiveRecursively(true);

		yield return new WaitForSeconds(time);

		m_Hint.gameObject.SetActiveRecursively(false);
	}

	protected void Refresh()
	{
		m_CoinLabel.text = CSSaveDataScript.m_GameplayCoins.ToString();
		m_ScoreLabel.GetComponent<CSHUDScoreScript>().SetScore(CSSaveDataScript.m_GameplayScore);
		m_ComboLabel.text = "x" + CSSaveDataScript.m_GameplayCombo.ToString();
		m_ComboLabel.gameObject.SetActiveRecursively(CSSaveDataScript.m_GameplayCombo >= 2);
		for (int i = 0; i < m_ItemButtons.Length; i++)
		{
			int count = CSSaveDataScript.m_ItemSaveArray[i].m_Count;
			m_ItemButtons[i].m_Count.text = count.ToString();
			m_ItemButtons[i].gameObject.SetActiveRecursively(count > 0);
		}
	}
}
