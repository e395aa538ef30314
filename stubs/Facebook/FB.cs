// Stands in for the Facebook SDK's FB entry point: Init loads the platform loader, whose IFacebook
// then serves every call against the in-memory social graph (FBGraph).
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook;

public static class FB
{
	static IFacebook facebook;
	static InitDelegate onInitComplete;
	static HideUnityDelegate onHideUnity;

	public static bool IsLoggedIn { get { return facebook != null && facebook.IsLoggedIn; } }
	public static string UserId { get { return facebook != null ? facebook.UserId : ""; } }
	public static string AccessToken { get { return facebook != null ? facebook.AccessToken : ""; } }
	public static DateTime AccessTokenExpiresAt { get { return facebook != null ? facebook.AccessTokenExpiresAt : DateTime.MinValue; } }

	/// <summary>
	/// The first call adds the platform loader, which hands over its IFacebook and starts it; later
	/// calls start the same one again. onInitComplete runs on a later frame.
	/// </summary>
	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
	{
		FB.onInitComplete = onInitComplete;
		FB.onHideUnity = onHideUnity;
		if (facebook == null)
			FBComponentFactory.GetComponent<IOSFacebookLoader>();
		else
			facebook.Init(onInitComplete, onHideUnity);
	}

	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		facebook.Login(scope, callback);
	}

	public static void Logout()
	{
		facebook.Logout();
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
	{
		facebook.API(query, method, callback, formData);
	}

	public static void AppRequest(string message, OGActionType actionType, string objectId, string[] to, string data = "", string title = "", FacebookDelegate callback = null)
	{
		facebook.AppRequest(message, actionType, objectId, to, null, null, null, data, title, callback);
	}

	public static void AppRequest(string message, OGActionType actionType, string objectId, List<object> filters, string[] excludeIds, int? maxRecipients, string data = "", string title = "", FacebookDelegate callback = null)
	{
		facebook.AppRequest(message, actionType, objectId, null, filters, excludeIds, maxRecipients, data, title, callback);
	}

	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null, FacebookDelegate callback = null)
	{
		facebook.Feed(toId, link, linkName, linkCaption, linkDescription, picture, mediaSource, actionName, actionLink, reference, properties, callback);
	}

	public static void ResetStandIn()
	{
		facebook = null;
		onInitComplete = null;
		onHideUnity = null;
	}

	/// <summary>
	/// Base of the platform loaders: when added it hands its IFacebook to FB and starts it with the
	/// callbacks given to FB.Init.
	/// </summary>
	public abstract class CompiledFacebookLoader : MonoBehaviour
	{
		protected abstract IFacebook fb { get; }

		protected void Awake()
		{
			facebook = fb;
			facebook.Init(onInitComplete, onHideUnity);
		}
	}
}
