using UnityEngine;

/// <summary>
/// Plays the music and the sounds. Every sound id, in whichever vocabulary, is an index of the one
/// sound table CSGUISoundDefineScript.GUISOUND, whose names are the clips under Resources/Sound/.
/// Music clips are under Resources/Music/. The manager object is made on first use. With music or
/// sound switched off, nothing of it plays.
/// </summary>
public class CSAudioManager : MonoBehaviour {

	public enum MUSIC_TYPE {
		GAMEOVER_MUSIC = 0,
	}

	public enum eSoundName {
		SOUND_SELECT = (int)CSGUISoundDefineScript.GUISOUND.BUTTON,
	}

	public enum EffectSoundArray {
		BUTTON_CLICK = (int)CSGUISoundDefineScript.GUISOUND.BUTTON,
	}

	protected static bool s_MusicOn = true;
	protected static bool s_SoundOn = true;
	protected static CSAudioManager s_This;

	protected AudioSource m_Music;
	protected AudioSource m_Sound;
	/// <summary>
	/// Placed where a sound with a position happens.
	/// </summary>
	protected AudioSource m_WorldSound;
	protected AudioClip[] m_Clips = new AudioClip[(int)CSGUISoundDefineScript.GUISOUND.MAX];

	protected static CSAudioManager Instance {
		get {
			if (s_This == null) {
				GameObject go = new GameObject("AudioManager");
				s_This = go.AddComponent<CSAudioManager>();
				s_This.m_Music = go.AddComponent<AudioSource>();
				s_This.m_Music.loop = true;
				s_This.m_Sound = go.AddComponent<AudioSource>();
				s_This.m_WorldSound = new GameObject("WorldSound").AddComponent<AudioSource>();
				s_This.m_WorldSound.transform.parent = go.transform;
			}
			return s_This;
		}
	}

	/// <summary>
	/// Off stops the music; on starts again the music last asked for.
	/// </summary>
	public static void EnableMusic(bool enable) {
		s_MusicOn = enable;
		AudioSource music = Instance.m_Music;
		if (!enable) {
			music.Stop();
		}
		else if (music.clip != null && !music.isPlaying) {
			music.Play();
		}
	}

	public static void EnableSound(bool enable) {
		s_SoundOn = enable;
	}

	public static void PlayMusic(MUSIC_TYPE music) {
		AudioSource source = Instance.m_Music;
		source.clip = Resources.Load("Music/" + music.ToString(), typeof(AudioClip)) as AudioClip;
		if (s_MusicOn) {
			source.Play();
		}
	}

	public static void PlaySound(int sound) {
		if (s_SoundOn) {
			Instance.m_Sound.PlayOneShot(Instance.Clip(sound));
		}
	}

	public static void PlaySound(int sound, Vector3 position) {
		if (s_SoundOn) {
			Instance.m_WorldSound.transform.position = position;
			Instance.m_WorldSound.PlayOneShot(Instance.Clip(sound));
		}
	}

	public static void PlaySound(SOUND_INFO sound) { PlaySound((int)sound); }

	public static void PlaySound(CSGlobalDefineScript.SOUNDEFFECT_TYPE sound) { PlaySound((int)sound); }

	public static void PlaySound(eSoundName sound) { PlaySound((int)sound); }

	public static void PlaySound(EffectSoundArray sound) { PlaySound((int)sound); }

	protected AudioClip Clip(int sound) {
		if (m_Clips[sound] == null) {
			m_Clips[sound] = Resources.Load("Sound/" + ((CSGUISoundDefineScript.GUISOUND)sound).ToString(), typeof(AudioClip)) as AudioClip;
		}
		return m_Clips[sound];
	}
}
