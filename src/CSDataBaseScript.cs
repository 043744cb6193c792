using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game database. It lives on a scene object and, when the scene starts (Awake), loads the
/// plain data file Resources/DataBase.json: themes with their levels, referees, angels, swimsuits,
/// swimrings and the item store. Every key in the file is the name of a field below, and every
/// enum value is written by its member name.
/// </summary>
public class CSDataBaseScript : MonoBehaviour
{
	public class CSLevelData
	{
		public int m_Price;
		public CSGlobalDefineScript.ITEMBUY_TYPE m_BuyType;
		/// <summary>
		/// The level that must be finished first: a scene and a 1-based level of it.
		/// </summary>
		public CSGlobalDefineScript.SCENE_TYPE m_PreSceneType;
		public int m_PreSceneLevel;
		public CSGlobalDefineScript.REFEREE_TYPE m_RefereeType;
	}

	public class CSSceneData
	{
		public CSGlobalDefineScript.SCENE_TYPE m_SceneType;
		public string m_SceneNameCHT;
		public string m_SceneIconName;
		public CSLevelData[] m_LevelDataArray;
	}

	public class CSRefereeData
	{
		public CSGlobalDefineScript.ATTRIBUTE_TYPE m_Prefer;
		public string m_RefereeNameCHT;
		public string m_RefereeDescCHT;
		public string m_RefereePhotoName;
	}

	public class CSAngelData
	{
		public int m_BuyPrice;
		public CSGlobalDefineScript.ITEMBUY_TYPE m_BuyType;
	}

	public class CSBikiniData
	{
		public CSGlobalDefineScript.BIKINI_TYPE m_BikiniType;
		public string m_BikiniNameCHT;
		public string m_BikiniIconName;
		public CSGlobalDefineScript.ITEMBUY_TYPE m_BuyType;
		public int m_RentPrice;
		public int m_BuyPrice;
		public int m_BikiniMoeValue;
		public int m_BikiniArtValue;
		public int m_BikiniCreativeValue;
		public int m_BikiniSexyValue;
	}

	public class CSSwimringData
	{
		public CSGlobalDefineScript.SWIMRING_TYPE m_SwimringType;
		public string m_SwimringNameCHT;
		public string m_SwimringNameENG;
		public string m_SwimringDescCHT;
		public string m_SwimringDescENG;
		public string m_SwimringIconName;
		public CSGlobalDefineScript.ITEMBUY_TYPE m_BuyType;
		public int m_RentPrice;
		public int m_BuyPrice;
	}

	public class CSItemStoreData
	{
		public CSGlobalDefineScript.ITEMSTORE_TYPE m_ItemType;
		public string m_ItemNameCHT;
		public string m_ItemNameENG;
		public string m_ItemDescCHT;
		public string m_ItemDescENG;
		public string m_ItemIconName;
		public int m_ItemCount;
		public int m_CHCoinCount;
	}

	public CSSceneData[] m_SceneDataArray;
	public CSBikiniData[] m_BikiniDataArray;
	public CSSwimringData[] m_SwimringDataArray;
	public CSItemStoreData[] m_ItemStoreDataArray;

	// Referees and angels are keyed by their type in the file, as their data holds no type field.
	protected Dictionary<CSGlobalDefineScript.REFEREE_TYPE, CSRefereeData> m_RefereeData = new Dictionary<CSGlobalDefineScript.REFEREE_TYPE, CSRefereeData>();
	protected Dictionary<CSGlobalDefineScript.ANGEL_TYPE, CSAngelData> m_AngelData = new Dictionary<CSGlobalDefineScript.ANGEL_TYPE, CSAngelData>();

	static CSDataBaseScript s_Instance;

	public static CSDataBaseScript GetInstance()
	{
		return s_Instance;
	}

	void Awake()
	{
		s_Instance = this;

		TextAsset file = Resources.Load("DataBase", typeof(TextAsset)) as TextAsset;
		Hashtable data = (Hashtable)MiniJSON.jsonDecode(file.text);

		m_SceneDataArray = (CSSceneData[])Read(typeof(CSSceneData[]), data["Scenes"]);
		m_BikiniDataArray = (CSBikiniData[])Read(typeof(CSBikiniData[]), data["Bikinis"]);
		m_SwimringDataArray = (CSSwimringData[])Read(typeof(CSSwimringData[]), data["Swimrings"]);
		m_ItemStoreDataArray = (CSItemStoreData[])Read(typeof(CSItemStoreData[]), data["ItemStore"]);

		foreach (DictionaryEntry entry in (Hashtable)data["Referees"])
		{
			m_RefereeData[(CSGlobalDefineScript.REFEREE_TYPE)Enum.Parse(typeof(CSGlobalDefineScript.REFEREE_TYPE), (string)entry.Key)] = (CSRefereeData)Read(typeof(CSRefereeData), entry.Value);
		}
		foreach (DictionaryEntry entry in (Hashtable)data["Angels"])
		{
			m_AngelData[(CSGlobalDefineScript.ANGEL_TYPE)Enum.Parse(typeof(CSGlobalDefineScript.ANGEL_TYPE), (string)entry.Key)] = (CSAngelData)Read(typeof(CSAngelData), entry.Value);
		}
	}

	/// <summary>
	/// Turns a decoded JSON value into the given type: an ArrayList into an array, a Hashtable into
	/// a data class (each field from the key of its name), a name into an enum, a number into an int.
	/// </summary>
	static object Read(Type type, object value)
	{
		if (type.IsArray)
		{
			ArrayList list = (ArrayList)value;
			Array array = Array.CreateInstance(type.GetElementType(), list.Count);
			for (int i = 0; i < list.Count; i++)
			{
				array.SetValue(Read(type.GetElementType(), list[i]), i);
			}
			return array;
		}
		if (type.IsEnum)
		{
			return Enum.Parse(type, (string)value);
		}
		if (type == typeof(int))
		{
			return Convert.ToInt32(value);
		}
		if (type == typeof(string))
		{
			return (string)value;
		}

		Hashtable row = (Hashtable)value;
		object data = Activator.CreateInstance(type);
		foreach (FieldInfo field in type.GetFields())
		{
			if (!row.ContainsKey(field.Name))
			{
				throw new Exception("DataBase: " + type.Name + " needs " + field.Name);
			}
			field.SetValue(data, Read(field.FieldType, row[field.Name]));
		}
		return data;
	}

	public CSSceneData GetSceneData(CSGlobalDefineScript.SCENE_TYPE type)
	{
		return Array.Find(m_SceneDataArray, data => data.m_SceneType == type);
	}

	public CSRefereeData GetRefereeData(CSGlobalDefineScript.REFEREE_TYPE type)
	{
		CSRefereeData data;
		m_RefereeData.TryGetValue(type, out data);
		return data;
	}

	public CSAngelData GetAngelData(CSGlobalDefineScript.ANGEL_TYPE type)
	{
		CSAngelData data;
		m_AngelData.TryGetValue(type, out data);
		return data;
	}

	public CSBikiniData GetBikiniData(CSGlobalDefineScript.BIKINI_TYPE type)
	{
		return Array.Find(m_BikiniDataArray, data => data.m_BikiniType == type);
	}

	public CSSwimringData GetSwimringData(CSGlobalDefineScript.SWIMRING_TYPE type)
	{
		return Array.Find(m_SwimringDataArray, data => data.m_SwimringType == type);
	}

	public CSItemStoreData GetItemStoreData(CSGlobalDefineScript.ITEMSTORE_TYPE type)
	{
		return Array.Find(m_ItemStoreDataArray, data => data.m_ItemType == type);
	}
}
