// Stand-in for the game engine (UnityEngine): Object (names, null-on-destroy, Instantiate with serialized-field copy, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050 // the engine's own serialization rules use the [Serializable]/[NonSerialized] flags

namespace UnityEngine
{
	public class Object
	{
		static int s_NextID;
		internal int m_InstanceID = ++s_NextID;
		internal string m_Name = "";
		internal bool m_Destroyed;

		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string value) { m_Name = value; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (IsNull(a) && IsNull(b)); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		/// <summary>
		/// Equals compares references only, so a destroyed object never Equals null here, whereas
		/// Unity's Equals treats a destroyed object as equal to null, the way == does.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return m_InstanceID; }
		public override string ToString() { return m_Destroyed ? "null" : name + " (" + GetType().FullName + ")"; }

		/// <summary>Destroys obj at the end of the frame (after t seconds of game time).</summary>
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Player.Doom(obj, t); }

		/// <summary>Clones a GameObject's whole hierarchy (or a component's GameObject); the clone is a live scene root.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject;
			if (src == null && original is Component)
				src = ((Component)original).gameObject;
			if (src == null)
			{
				// Any other Object gets a shallow member-for-member copy here, so its reference
				// fields are shared with the original, where Unity copies the object's serialized
				// data.
				Object copy = (Object)original.MemberwiseClone();
				copy.m_InstanceID = ++s_NextID;
				copy.m_Name = original.m_Name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var comps = new List<Component>();
			GameObject clone;
			Player.s_Loading++;
			try
			{
				clone = CloneTree(src, null, map, comps);
				clone.m_Name = src.m_Name + "(Clone)";
				clone.transform.m_LocalPosition = position;
				clone.transform.m_LocalRotation = rotation;
				foreach (Component c in comps)
				{
					Component d = (Component)map[c];
					if (c is Behaviour)
						((Behaviour)d).m_Enabled = ((Behaviour)c).m_Enabled;
					CopyFields(c, d, map, 0);
				}
			}
			finally { Player.s_Loading--; }
			Player.RefreshTree(clone);
			return original is Component ? (Object)map[original] : clone;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> comps)
		{
			GameObject go = new GameObject(src.m_Name);
			go.m_Tag = src.m_Tag;
			go.layer = src.layer;
			go.m_ActiveSelf = src.m_ActiveSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.m_LocalPosition = src.transform.m_LocalPosition;
			go.transform.m_LocalRotation = src.transform.m_LocalRotation;
			go.transform.m_LocalScale = src.transform.m_LocalScale;
			if (parent != null)
				go.transform.SetParentRaw(parent);
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed)
					continue;
				map[c] = go.AddRaw(c.GetType());
				comps.Add(c);
			}
			foreach (Transform child in src.transform.m_Children)
				CloneTree(child.gameObject, go.transform, map, comps);
			return go;
		}

		// Engine-side types (this assembly: engine components, UI widgets) copy every field; scripts copy what the
		// engine serializes: public or [SerializeField] fields of serializable types. [NonSerialized], readonly and
		// delegate fields keep the new instance's own values.
		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object) && t != typeof(MonoBehaviour)
				&& t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool builtin = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					if (!builtin && (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType)))
						continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
				}
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType)
				return v;
			if (v is Object)
				return map.TryGetValue(v, out object n) ? n : v;
			Type t = v.GetType();
			if (v is Array a && t.GetArrayRank() == 1)
			{
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					r.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return r;
			}
			if (IsList(t))
			{
				IList r = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v)
					r.Add(CopyValue(e, map, depth));
				return r;
			}
			if (IsPlainSerializable(t))
			{
				if (depth >= 7)
					return null;
				object r = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, r, map, depth + 1);
				return r;
			}
			return v;
		}

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		static bool IsPlainSerializable(Type t)
		{
			return t.IsClass && !t.IsAbstract && (t.Attributes & TypeAttributes.Serializable) != 0
				&& !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly
				&& !(t.Namespace ?? "").StartsWith("System");
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			Type e = t.IsArray && t.GetArrayRank() == 1 ? t.GetElementType() : IsList(t) ? t.GetGenericArguments()[0] : null;
			if (e != null)
				return !e.IsArray && !IsList(e) && Serializable(e);
			return IsPlainSerializable(t);
		}
	}
}
