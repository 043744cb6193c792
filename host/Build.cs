using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Small helpers the host uses to build the scene and prefabs in code, as the engine would load them from files.
/// </summary>
public static class Build
{
	/// <summary>A new object under parent (or a root), at the parent's origin.</summary>
	public static GameObject Go(string name, Transform parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		if (tag != null)
			go.tag = tag;
		return go;
	}

	/// <summary>A new object carrying one component.</summary>
	public static T Go<T>(string name, Transform parent = null, string tag = null) where T : Component
	{
		return Go(name, parent, tag).AddComponent<T>();
	}

	/// <summary>Turns an object into a prefab: out of the scene, only instantiated copies live.</summary>
	public static GameObject Prefab(GameObject go)
	{
		Player.MakePrefab(go);
		return go;
	}

	/// <summary>A button: a sprite with a UIButton and a collider, as the UI library's buttons are.</summary>
	public static GameObject Button(string name, Transform parent)
	{
		GameObject go = Go(name, parent);
		go.AddComponent<UISprite>().spriteName = name;
		go.AddComponent<BoxCollider>();
		go.AddComponent<UIButton>();
		return go;
	}

	/// <summary>A button placed at position under parent.</summary>
	public static GameObject Button(string name, Transform parent, Vector3 position)
	{
		GameObject button = Button(name, parent);
		button.transform.localPosition = position;
		return button;
	}

	/// <summary>A sprite showing the sprite of its own name, placed at position under parent.</summary>
	public static UISprite Sprite(string name, Transform parent, Vector3 position)
	{
		UISprite sprite = Go<UISprite>(name, parent);
		sprite.spriteName = name;
		sprite.transform.localPosition = position;
		return sprite;
	}

	/// <summary>A label placed at position under parent.</summary>
	public static UILabel Label(string name, Transform parent, Vector3 position)
	{
		UILabel label = Go<UILabel>(name, parent);
		label.transform.localPosition = position;
		return label;
	}

	/// <summary>
	/// Gives each unset public widget, component, Transform or GameObject field of the script its own child
	/// object named after the field, for widgets the script only needs to exist.
	/// </summary>
	public static void Fill(MonoBehaviour script)
	{
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = field.FieldType;
			UnityEngine.Object value = field.GetValue(script) as UnityEngine.Object;
			if (value != null || !typeof(UnityEngine.Object).IsAssignableFrom(type))
				continue;
			if (type == typeof(GameObject))
				field.SetValue(script, Go(field.Name, script.transform));
			else if (type == typeof(Transform))
				field.SetValue(script, Go(field.Name, script.transform).transform);
			else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
				field.SetValue(script, Go(field.Name, script.transform).AddComponent(type));
		}
	}
}
