// Stand-in for the game engine (UnityEngine): Camera, Animation, rendering and audio components and assets (blank: no art, no sound).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>The camera of the first active scene object tagged "MainCamera", or null.</summary>
		public static Camera mainCamera
		{
			get
			{
				foreach (GameObject go in Player.s_All)
					if (!go.m_Prefab && !go.m_Destroyed && go.m_Tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.m_Enabled)
							return c;
					}
				return null;
			}
		}
	}

	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8,
	}

	public class AnimationClip : Object
	{
		public WrapMode wrapMode;

		/// <summary>Seconds; placeholder clips are 0 long.</summary>
		public float length { get; set; }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		List<string> m_Names = new List<string>();
		List<AnimationClip> m_Clips = new List<AnimationClip>();
		[NonSerialized] string m_Playing;
		[NonSerialized] float m_PlayStart;

		public void AddClip(AnimationClip clip, string newName)
		{
			int i = m_Names.IndexOf(newName);
			if (i >= 0)
				m_Clips[i] = clip;
			else
			{
				m_Names.Add(newName);
				m_Clips.Add(clip);
			}
		}

		public AnimationClip GetClip(string name)
		{
			int i = m_Names.IndexOf(name);
			return i < 0 ? null : m_Clips[i];
		}

		public bool Play(string animation)
		{
			if (GetClip(animation) == null)
				return false;
			m_Playing = animation;
			m_PlayStart = Time.time;
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }

		/// <summary>Playing until a Once clip's length has passed; looping clips play on.</summary>
		public bool IsPlaying(string name)
		{
			AnimationClip c = m_Playing == name ? GetClip(name) : null;
			if (c == null)
				return false;
			return c.wrapMode == WrapMode.Loop || c.wrapMode == WrapMode.PingPong || c.wrapMode == WrapMode.ClampForever
				|| Time.time - m_PlayStart < c.length;
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

		public Material(Shader shader) { this.shader = shader; }

		public Shader shader { get; set; }

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string propertyName, Texture texture) { m_Textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { return m_Textures.TryGetValue(propertyName, out Texture t) ? t : null; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		[NonSerialized] Material m_Material;

		/// <summary>This renderer's own material, made on first use.</summary>
		public Material material
		{
			get { if (m_Material == null) m_Material = new Material(Shader.Find("Diffuse")); return m_Material; }
			set { m_Material = value; }
		}
	}

	public class MeshFilter : Component
	{
	}

	public class AudioClip : Object
	{
		/// <summary>Seconds; placeholder clips are 0 long.</summary>
		public float length { get; set; }
	}

	/// <summary>Silent: playing only marks isPlaying and logs the clip name in Played.</summary>
	public class AudioSource : Behaviour
	{
		/// <summary>Names of the clips played (Play and PlayOneShot), oldest first; the host shows them.</summary>
		public static readonly List<string> Played = new List<string>();

		public AudioClip clip;
		public bool loop;
		[NonSerialized] bool m_Playing;
		[NonSerialized] float m_PlayStart;

		/// <summary>True while looping, or until the clip's length has passed (real time).</summary>
		public bool isPlaying
		{
			get { return m_Playing && clip != null && (loop || Time.realtimeSinceStartup - m_PlayStart < clip.length); }
		}

		public void Play()
		{
			m_Playing = true;
			m_PlayStart = Time.realtimeSinceStartup;
			Played.Add(clip == null ? "(no clip)" : clip.name);
		}

		public void Stop() { m_Playing = false; }

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Played.Add(clip == null ? "(no clip)" : clip.name); }
	}
}
