using UnityEngine;

/// <summary>
/// The angel (the object tagged Angel, a child of the player): one model per angel, of which only
/// the selected one shows, wearing the selected swimsuit (its texture, Resources "Bikini/" + the
/// swimsuit's name) and the selected swimring. The poses are the clips of the model's Animation.
/// Where a pose takes a bool, true starts the clip at once and false blends into it.
/// </summary>
public class CSAngelScript : MonoBehaviour
{
	public const string READY_POSE = "ready";
	public const string SELECT_POSE = "select";
	public const string SLIDE_POSE = "slide";
	public const string RUN_POSE = "run";
	public const string FAIL_POSE = "fail";

	/// <summary>
	/// Indexed by CSGlobalDefineScript.ANGEL_TYPE.
	/// </summary>
	public GameObject[] m_AngelModels;
	/// <summary>
	/// Indexed by CSGlobalDefineScript.SWIMRING_TYPE.
	/// </summary>
	public GameObject[] m_Swimrings;

	protected static CSAngelScript m_This;

	protected CSGlobalDefineScript.ANGEL_TYPE m_AngelType;

	void Awake()
	{
		m_This = this;
		m_AngelType = CSSelectScript.m_SelectAngel.m_AngelType;
	}

	void Start()
	{
		ReadyToFly();
	}

	/// <summary>
	/// Shows this angel's model in the selected swimsuit and swimring; with selectPose it strikes
	/// the select pose.
	/// </summary>
	public void SwitchAngel(CSGlobalDefineScript.ANGEL_TYPE type, bool selectPose)
	{
		m_AngelType = type;
		for (int i = 0; i < m_AngelModels.Length; i++)
		{
			m_AngelModels[i].SetActiveRecursively(i == (int)type);
		}

		Renderer body = m_AngelModels[(int)type].renderer;
		if (body != null)
		{
			body.material.mainTexture = Resources.Load("Bikini/" + CSSelectScript.m_SelectBikini.m_BikiniType.ToString(), typeof(Texture2D)) as Texture2D;
		}

		SwitchSwimring(CSSelectScript.m_SelectSwimring.m_SwimringType);

		if (selectPose)
		{
			PlaySelectPose(true);
		}
	}

	public void SwitchSwimring(CSGlobalDefineScript.SWIMRING_TYPE type)
	{
		for (int i = 0; i < m_Swimrings.Length; i++)
		{
			m_Swimrings[i].SetActiveRecursively(i == (int)type);
		}
	}

	/// <summary>
	/// Puts on again what is selected: the angel, its swimsuit and its swimring.
	/// </summary>
	public void CheckWearOnSelect()
	{
		SwitchAngel(CSSelectScript.m_SelectAngel.m_AngelType, false);
	}

	/// <summary>
	/// Dressed as selected, standing ready.
	/// </summary>
	public void ReadyToFly()
	{
		CheckWearOnSelect();
		PlayPose(READY_POSE, true);
	}

	public void PlaySelectPose(bool immediately)
	{
		PlayPose(SELECT_POSE, immediately);
	}

	/// <summary>
	/// Dressed as selected, sliding.
	/// </summary>
	public void StartSliding(bool immediately)
	{
		CheckWearOnSelect();
		PlayPose(SLIDE_POSE, immediately);
	}

	public void PlayRunPose()
	{
		PlayPose(RUN_POSE, false);
	}

	public void PlayFailPose()
	{
		PlayPose(FAIL_POSE, false);
	}

	/// <summary>
	/// The angel's voice, from where the angel is.
	/// </summary>
	public static void PlayAngelSound(CSGlobalDefineScript.SOUND sound)
	{
		if (m_This != null)
		{
			CSAudioManager.PlaySound((int)sound, m_This.transform.position);
		}
		else
		{
			CSAudioManager.PlaySound((int)sound);
		}
	}

	protected void PlayPose(string pose, bool immediately)
	{
		Animation anim = m_AngelModels[(int)m_AngelType].animation;
		if (anim == null)
		{
			return;
		}

		if (immediately)
		{
			anim.Play(pose);
		}
		else
		{
			anim.CrossFade(pose);
		}
	}
}
