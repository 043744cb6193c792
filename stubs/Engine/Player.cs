// Stand-in for the game engine (UnityEngine): the player loop (frames, life cycle, messages, destroys), driven by the host and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		/// <summary>
		/// Every frame lasts exactly this long in game time, unlike Unity's measured frame times.
		/// </summary>
		public const float FrameTime = 1f / 30f;

		/// <summary>Raised once a frame after Update and the coroutines, before LateUpdate (tweens run here).</summary>
		public static event Action FrameTick;

		internal static readonly List<GameObject> s_All = new List<GameObject>();  // scene objects and prefabs, creation order
		internal static int s_Loading;  // > 0: Awake/OnEnable are deferred
		static readonly List<KeyValuePair<Object, double>> s_Doomed = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();

		/// <summary>The live scene's root objects, in creation order.</summary>
		public static List<GameObject> Roots
		{
			get
			{
				var roots = new List<GameObject>();
				foreach (GameObject go in s_All)
					if (!go.m_Prefab && !go.m_Destroyed && go.transform.m_Parent == null)
						roots.Add(go);
				return roots;
			}
		}

		/// <summary>One frame: Start, Update, coroutines, FrameTick, LateUpdate, physics, OnGUI, destroys, then time advances.</summary>
		public static void Step()
		{
			Time.frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.unscaledDeltaTime = FrameTime;
			Input.BeginFrame();

			foreach (MonoBehaviour b in Scripts())
				if (Running(b) && !b.m_Started)
				{
					b.m_Started = true;
					if (Call(b, "Start", null) is IEnumerator routine)
						b.StartCoroutine(routine);
				}
			// No FixedUpdate is ever sent, unlike Unity, which calls it on a fixed timestep before
			// its physics step.
			foreach (MonoBehaviour b in Scripts())
				if (Running(b) && b.m_Started)
					Call(b, "Update", null);
			foreach (MonoBehaviour b in Scripts())
				foreach (Coroutine co in b.m_Coroutines.ToArray())
					if (!co.m_Done && co.m_Frame < Time.frameCount && Time.s_Time >= co.m_WakeTime - 1e-5)
						Advance(b, co);
			if (FrameTick != null)
				foreach (Action tick in FrameTick.GetInvocationList())
					Guard(tick);
			foreach (MonoBehaviour b in Scripts())
				if (Running(b) && b.m_Started)
					Call(b, "LateUpdate", null);
			// Physics runs once a frame with the frame's scaled delta, rather than on Unity's
			// fixed timestep.
			if (Time.deltaTime > 0f)
				Physics.Step();
			// OnGUI is called once a frame here, while Unity calls it once per GUI event, at least
			// a layout and a repaint each frame.
			GUILayout.BeginPass();
			foreach (MonoBehaviour b in Scripts())
				if (Running(b))
					Call(b, "OnGUI", null);
			GUILayout.EndPass();
			DestroyDue();

			Time.s_Time += Time.deltaTime;
			Time.s_RealTime += FrameTime;
			Input.EndFrame();
		}

		/// <summary>Steps seconds * 30 frames.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++)
				Step();
		}

		/// <summary>Runs build with Awake/OnEnable deferred (as a scene loads), then wakes every active scene component.</summary>
		public static void Load(Action build)
		{
			s_Loading++;
			try { build(); }
			finally { s_Loading--; }
			foreach (GameObject go in s_All.ToArray())
				if (go.transform.m_Parent == null)
					RefreshTree(go);
		}

		/// <summary>Marks go's hierarchy as an asset: out of the scene, no messages, not found by tag.</summary>
		public static void MakePrefab(GameObject go)
		{
			go.transform.SetParentRaw(null);
			MarkPrefab(go.transform);
		}

		internal static void MarkPrefab(Transform t)
		{
			t.gameObject.m_Prefab = true;
			foreach (Transform c in t.m_Children)
				MarkPrefab(c);
		}

		/// <summary>Destroys the whole scene and the prefabs, resets time, input and the other engine state.</summary>
		public static void Reset()
		{
			s_Loading = 0;
			s_Doomed.Clear();
			foreach (GameObject go in s_All.ToArray())
				if (!go.m_Destroyed && go.transform.m_Parent == null)
					DestroyNow(go);
			s_All.Clear();
			Physics.s_Overlaps.Clear();
			Resources.s_Assets.Clear();
			Time.s_Time = 0;
			Time.s_RealTime = 0;
			Time.timeScale = 1f;
			Time.frameCount = 0;
			Time.deltaTime = Time.unscaledDeltaTime = FrameTime;
			Input.Clear();
			GUILayout.Clear();
			AudioSource.Played.Clear();
			Application.HasQuit = false;
			Random.s_Rng = new System.Random(0);
		}

		// ---- life cycle ----

		static List<MonoBehaviour> Scripts()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in s_All)
				if (!go.m_Prefab && !go.m_Destroyed)
					foreach (Component c in go.m_Components)
						if (c is MonoBehaviour)
							list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Running(MonoBehaviour b)
		{
			return !b.m_Destroyed && b.m_Enabled && !b.m_GameObject.m_Prefab && b.m_GameObject.activeInHierarchy;
		}

		/// <summary>Brings a component's Awake/OnEnable/OnDisable state in line with its object and enabled flag.</summary>
		internal static void Refresh(Component c)
		{
			GameObject go = c.m_GameObject;
			if (s_Loading > 0 || c.m_Destroyed || go.m_Destroyed || go.m_Prefab)
				return;
			if (!c.m_Awoken && go.activeInHierarchy)
			{
				c.m_Awoken = true;
				Call(c, "Awake", null);
			}
			if (!go.activeInHierarchy && c is MonoBehaviour && ((MonoBehaviour)c).m_Coroutines.Count > 0)
				((MonoBehaviour)c).StopAllCoroutines();
			bool on = !c.m_Destroyed && go.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).m_Enabled);
			if (on == c.m_OnEnabled)
				return;
			c.m_OnEnabled = on;
			Call(c, on ? "OnEnable" : "OnDisable", null);
		}

		internal static void RefreshTree(GameObject go)
		{
			if (s_Loading > 0)
				return;
			foreach (Component c in go.m_Components.ToArray())
				Refresh(c);
			foreach (Transform child in go.transform.m_Children.ToArray())
				RefreshTree(child.gameObject);
		}

		internal static void Advance(MonoBehaviour owner, Coroutine co)
		{
			co.m_Frame = Time.frameCount;
			bool more;
			try { more = co.m_Routine.MoveNext(); }
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
				more = false;
			}
			if (!more || co.m_Done)
			{
				co.m_Done = true;
				owner.m_Coroutines.Remove(co);
				return;
			}
			WaitForSeconds wait = co.m_Routine.Current as WaitForSeconds;
			co.m_WakeTime = wait == null ? 0 : Time.s_Time + wait.m_Seconds;
		}

		// ---- messages ----

		/// <summary>Every instance method of that name in the type and its bases (private included), most derived first.</summary>
		static MethodInfo[] Methods(Type type, string name)
		{
			if (s_Methods.TryGetValue((type, name), out MethodInfo[] found))
				return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			return s_Methods[(type, name)] = list.ToArray();
		}

		/// <summary>A one-parameter overload that accepts the argument, else a parameterless one.</summary>
		static MethodInfo Pick(MethodInfo[] methods, object arg, bool hasArg)
		{
			if (hasArg)
				foreach (MethodInfo m in methods)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)))
						return m;
				}
			foreach (MethodInfo m in methods)
				if (m.GetParameters().Length == 0)
					return m;
			return null;
		}

		/// <summary>Calls a message method if the component has one; an exception is logged, not thrown.</summary>
		internal static object Call(Component c, string name, object arg)
		{
			if (!(c is MonoBehaviour))
				return null;
			MethodInfo m = Pick(Methods(c.GetType(), name), arg, arg != null);
			return m == null ? null : Invoke(c, m, arg);
		}

		static object Invoke(Component c, MethodInfo m, object arg)
		{
			try { return m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.ToString());
				return null;
			}
		}

		internal static void Send(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			bool received = false;
			if (!go.m_Destroyed && !go.m_Prefab && go.activeInHierarchy)
				foreach (Component c in go.m_Components.ToArray())
				{
					if (!(c is MonoBehaviour) || c.m_Destroyed)
						continue;
					MethodInfo[] ms = Methods(c.GetType(), name);
					if (ms.Length == 0)
						continue;
					received = true;
					MethodInfo m = Pick(ms, arg, hasArg);
					if (m == null)
						Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name + ": no overload takes "
							+ (hasArg ? "a " + (arg == null ? "null" : arg.GetType().Name) : "no") + " argument");
					else
						Invoke(c, m, arg);
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver! (object '" + go.m_Name + "')");
		}

		static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e) { Debug.LogError(e.ToString()); }
		}

		// ---- destroy ----

		internal static void Doom(Object obj, float delay)
		{
			s_Doomed.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + delay));
		}

		static void DestroyDue()
		{
			for (bool any = true; any; )
			{
				any = false;
				foreach (KeyValuePair<Object, double> e in s_Doomed.ToArray())
					if (e.Value <= Time.s_Time + 1e-5)
					{
						s_Doomed.Remove(e);
						DestroyNow(e.Key);
						any = true;
					}
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed)
				return;
			if (obj is GameObject)
			{
				var gos = new List<GameObject>();
				Collect(((GameObject)obj).transform, gos);
				foreach (GameObject go in gos)
					foreach (Component c in go.m_Components)
						Disable(c);
				foreach (GameObject go in gos)
					foreach (Component c in go.m_Components)
						if (c.m_Awoken && !go.m_Prefab)
							Call(c, "OnDestroy", null);
				((GameObject)obj).transform.SetParentRaw(null);
				foreach (GameObject go in gos)
				{
					go.m_Destroyed = true;
					foreach (Component c in go.m_Components)
						c.m_Destroyed = true;
					s_All.Remove(go);
				}
			}
			else if (obj is Component)
			{
				Component c = (Component)obj;
				if (c is Transform)
				{
					Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject instead.");
					return;
				}
				Disable(c);
				if (c.m_Awoken && !c.m_GameObject.m_Prefab)
					Call(c, "OnDestroy", null);
				c.m_GameObject.m_Components.Remove(c);
				c.m_Destroyed = true;
			}
			else
				obj.m_Destroyed = true;
		}

		static void Disable(Component c)
		{
			if (c is MonoBehaviour)
				((MonoBehaviour)c).StopAllCoroutines();
			if (!c.m_OnEnabled)
				return;
			c.m_OnEnabled = false;
			if (!c.m_GameObject.m_Prefab)
				Call(c, "OnDisable", null);
		}

		static void Collect(Transform t, List<GameObject> into)
		{
			into.Add(t.gameObject);
			foreach (Transform c in t.m_Children)
				Collect(c, into);
		}
	}
}
