using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The game's side of the social sign-in (one object in the scene). Login, run once the server is
/// connected, takes the user signed in to the plugin, if any: its id goes to the server (update
/// fid, so later login replies carry it), its picture is fetched, and the friends' scores are asked
/// for (getFS). The reply fills m_FriendScoreList and calls ChangeWork, which ends the sign-in:
/// s_IsLoggedIn is then true, and the player's ranks are asked for (CSSaveDataScript.GetRank).
/// </summary>
public class CSFacebookEventHandler : MonoBehaviour {
	
	public static CSFacebookEventHandler Instance;
	
	public string m_FbID = string.Empty;
	/// <summary>
	/// One ArrayList per track, of Hashtables {"fid", "sc"}, best score first.
	/// </summary>
	public ArrayList m_FriendScoreList = new ArrayList();
	public Dictionary<string, Texture2D> m_ProfileImages = new Dictionary<string, Texture2D>();
	
	/// <summary>
	/// Raised with the id and its picture for every GetProfilePicture.
	/// </summary>
	public event Action<string, Texture2D> GetProfilePictureHandler;
	
	protected bool m_IsLoggedIn = false;
	
	public static bool s_IsLoggedIn {
		get {
			return Instance != null && Instance.m_IsLoggedIn;
		}
	}
	
	void Awake() {
		Instance = this;
	}
	
	public void Login() {
		if (!FacebookAndroid.isSessionValid()) {
			return;
		}
		m_FbID = FacebookAndroid.getUserId();
		GetProfilePicture(m_FbID);
		
		Hashtable data = new Hashtable();
		data.Add("fid", m_FbID);
		CSSocketClient.Instance.SendData("update", MiniJSON.jsonEncode(data));
		
		data.Add("actk", FacebookAndroid.getAccessToken());
		CSSocketClient.Instance.SendData("getFS", MiniJSON.jsonEncode(data));
	}
	
	/// <summary>
	/// The friends' scores have arrived: the sign-in is done.
	/// </summary>
	public void ChangeWork() {
		m_IsLoggedIn = true;
		CSSaveDataScript.GetRank();
	}
	
	/// <summary>
	/// Fetches the picture once per id and hands it to GetProfilePictureHandler.
	/// </summary>
	public void GetProfilePicture(string fid) {
		Texture2D texture;
		if (!m_ProfileImages.TryGetValue(fid, out texture)) {
			texture = FacebookAndroid.getProfilePicture(fid);
			m_ProfileImages[fid] = texture;
		}
		if (GetProfilePictureHandler != null) {
			GetProfilePictureHandler(fid, texture);
		}
	}
}
