using UnityEngine;

/// <summary>
/// The game's one sound table: each GUISOUND value is a sound index, and its name is the name of
/// the clip loaded from Resources/Sound/. The other sound vocabularies (SOUND_INFO,
/// CSGlobalDefineScript.SOUNDEFFECT_TYPE and SOUND, CSAudioManager.eSoundName and EffectSoundArray)
/// are values of this table.
/// </summary>
public class CSGUISoundDefineScript {

	public enum GUISOUND {
		BUTTON = 0,
		BUTTON2,
		FAILL,
		SLIDE,
		DENIED,
		COIN,
		JELLYFISH,
		OCTOPUS,
		TURTLE,
		ANGEL01_AFTER_DROP_ITEM,
		ANGEL02_AFTER_DROP_ITEM,
		ANGEL03_AFTER_DROP_ITEM,
		ANGEL01_SELECT,
		ANGEL02_SELECT,
		ANGEL03_SELECT,
		ANGEL01_SCREAM,
		MAX
	}
}
