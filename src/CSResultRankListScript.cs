using UnityEngine;

/// <summary>
/// The parent of the result rank rows (CSResultRankInfoScript): Initial asks for the player's rank
/// on the run's track, and when it comes (CSSaveDataScript.m_OnSingleRankBack) each row is given
/// its starting slot, its place in m_Rows; ReOrder moves the player's row to its rank.
/// </summary>
public class CSResultRankListScript : MonoBehaviour
{
	public CSResultRankInfoScript[] m_Rows;

	public void Initial()
	{
		CSSaveDataScript.m_OnSingleRankBack += RankBack;
		CSSaveDataScript.GetSingleRank(CSResultRankInfoScript.SceneOrder());
	}

	void OnDestroy()
	{
		CSSaveDataScript.m_OnSingleRankBack -= RankBack;
	}

	void RankBack()
	{
		for (int i = 0; i < m_Rows.Length; i++)
		{
			m_Rows[i].SendMessage("Initial", i);
		}
	}

	/// <summary>
	/// The player's row takes the slot of its rank (past 6, the last slot); the other rows from that
	/// slot down move one slot lower. Slots are 80 apart from y 200, as the rows place themselves.
	/// </summary>
	void ReOrder(int playerRank)
	{
		int playerSlot = (playerRank > 6) ? 5 : playerRank - 1;
		foreach (CSResultRankInfoScript row in m_Rows)
		{
			int slot = playerSlot;
			if (row.m_RankType != CSResultRankInfoScript.RANK_TYPE.PLAYER)
			{
				slot = Mathf.RoundToInt((200.0f - row.transform.localPosition.y) / 80.0f);
				if (slot >= playerSlot)
				{
					slot++;
				}
			}
			CSCommonFunctionScript.LocalMoveTo(row.transform, new Vector3(row.transform.localPosition.x, 200.0f - 80.0f * slot, -1.0f), 0.5f, Holoville.HOTween.EaseType.EaseOutSine);
		}
	}
}
