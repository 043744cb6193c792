/// <summary>
/// Sound names of the character select screens, as values of CSGUISoundDefineScript.GUISOUND.
/// </summary>
public enum SOUND_INFO {
	SE_CMN_BT_01 = (int)CSGUISoundDefineScript.GUISOUND.BUTTON,
	SE_CMN_BT_02 = (int)CSGUISoundDefineScript.GUISOUND.BUTTON2,
	SE_ANGEL_CH_01 = (int)CSGUISoundDefineScript.GUISOUND.ANGEL01_SELECT,
	SE_ANGEL_CH_02 = (int)CSGUISoundDefineScript.GUISOUND.ANGEL02_SELECT,
	SE_ANGEL_CH_03 = (int)CSGUISoundDefineScript.GUISOUND.ANGEL03_SELECT,
}
