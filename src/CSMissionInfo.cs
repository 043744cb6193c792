/// <summary>
/// One mission: its text, its target (a counter of CSMissionScript and the count it must reach)
/// and its reward. m_rewardEnum is the reward's index in its own list: the ITEM_TYPE,
/// BIKINI_TYPE or SWIMRING_TYPE value. Filled from Resources/Mission.json; each key there is the
/// name of a field below.
/// </summary>
public class CSMissionInfo
{
	public enum COUNTER_TYPE
	{
		SPEND_COINS = 0,
		SPEND_CHILDHOOD_COINS,
		HIT_OBSTACLE,
		GET_ITEM,
	}

	public string m_descript;
	public COUNTER_TYPE m_counter;
	public int m_target;

	public MISSION_REWARD m_rewardClass;
	public int m_rewardEnum;
	public int m_rewardCount;

	/// <summary>
	/// Reached and not yet claimed: the list shows its claim button.
	/// </summary>
	public bool m_completed;
	/// <summary>
	/// Its reward is claimed: the mission is retired and no longer offered.
	/// </summary>
	public bool m_obtained;
}
