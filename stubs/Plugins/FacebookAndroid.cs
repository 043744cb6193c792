// Stand-in for the social sign-in plugin for Android. The device's account, the one the ACCOUNT_ID
// environment variable names (its id), is signed in; unset, nobody is signed in and there is no access
// token, unless a test's own call to SignIn signs a user in. Profile pictures are blank textures (no
// network here).
using System;
using UnityEngine;

public static class FacebookAndroid
{
	static string s_UserId;
	static string s_AccessToken;

	/// <summary>The session's access token, or null when nobody is signed in.</summary>
	public static string getAccessToken()
	{
		return s_AccessToken ?? (getUserId() == null ? null : "token-" + getUserId());
	}

	public static bool isSessionValid()
	{
		return getAccessToken() != null;
	}

	/// <summary>The signed-in user's social id (the plugin's "me" request), or null.</summary>
	public static string getUserId()
	{
		return s_UserId ?? Environment.GetEnvironmentVariable("ACCOUNT_ID");
	}

	/// <summary>The user's profile picture (the social network's picture address): a blank texture named after the id.</summary>
	public static Texture2D getProfilePicture(string userId)
	{
		Texture2D picture = new Texture2D(50, 50);
		picture.name = userId;
		return picture;
	}

	/// <summary>Tests only: signs a user in with this id and token.</summary>
	public static void SignIn(string userId, string accessToken)
	{
		s_UserId = userId;
		s_AccessToken = accessToken;
	}

	/// <summary>Tests only: signs the test's user out again.</summary>
	public static void SignOut()
	{
		s_UserId = null;
		s_AccessToken = null;
	}
}
