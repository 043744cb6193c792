// Stand-in for the game engine (UnityEngine): GameObject (components, activation, tags, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_Prefab;
		internal string m_Tag = "Untagged";
		readonly Transform m_Transform;

		/// <summary>
		/// Any int is stored here, while Unity accepts only layers 0 to 31 and reports an error for
		/// any other value.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object") { }

		/// <summary>A new object goes into the live scene as a root.</summary>
		public GameObject(string name)
		{
			m_Name = name;
			Player.s_All.Add(this);
			m_Transform = (Transform)AddRaw(typeof(Transform));
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is stored as the tag in this stub, while Unity throws when the tag is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value; } }

		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			m_ActiveSelf = value;
			Player.RefreshTree(this);
		}

		/// <summary>Sets the active flag of this object and every object below it.</summary>
		public void SetActiveRecursively(bool state)
		{
			SetFlags(m_Transform, state);
			Player.RefreshTree(this);
		}

		static void SetFlags(Transform t, bool state)
		{
			t.gameObject.m_ActiveSelf = state;
			foreach (Transform c in t.m_Children)
				SetFlags(c, state);
		}

		internal Component AddRaw(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			Component c = AddRaw(componentType);
			Player.Refresh(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T[] GetComponents<T>() where T : Component
		{
			var list = new List<T>();
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && c is T)
					list.Add((T)c);
			return list.ToArray();
		}

		/// <summary>Depth first, this object included; only active objects count.</summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			if (activeInHierarchy)
			{
				T own = GetComponent<T>();
				if (own != null)
					return own;
			}
			foreach (Transform c in m_Transform.m_Children)
			{
				T found = c.gameObject.GetComponentInChildren<T>();
				if (found != null)
					return found;
			}
			return null;
		}

		public void SendMessage(string methodName) { Player.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Player.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Player.Send(this, methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Player.Send(this, methodName, value, true, options); }

		/// <summary>The first active scene object with the tag, in creation order, or null.</summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// An undefined tag gives null here, while Unity throws for it. When several objects
			// match, the first one in creation order wins, and Unity does not promise that order.
			foreach (GameObject go in Player.s_All)
				if (!go.m_Prefab && !go.m_Destroyed && go.m_Tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}
}
