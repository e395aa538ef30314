// Stands in for the Facebook SDK's small types: HttpMethod, OGActionType, FBResult, the callback
// delegates and IFacebook, the interface the platform object serves FB's calls through.
using System;
using System.Collections.Generic;

namespace Facebook
{
	/// <summary>
	/// Only GET and DELETE exist in this stub, while the Facebook SDK's HttpMethod also has POST.
	/// </summary>
	public enum HttpMethod
	{
		GET,
		DELETE
	}

	public enum OGActionType
	{
		Send,
		AskFor
	}

	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isGameShown);
	public delegate void FacebookDelegate(FBResult result);

	public class FBResult
	{
		public FBResult(string text, string error = null)
		{
			Text = text;
			Error = error;
		}

		public string Text { get; private set; }
		public string Error { get; private set; }
	}

	public interface IFacebook
	{
		bool IsLoggedIn { get; }
		string UserId { get; }
		string AccessToken { get; }
		DateTime AccessTokenExpiresAt { get; }
		void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity);
		void Login(string scope, FacebookDelegate callback);
		void Logout();
		void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData);
		void AppRequest(string message, OGActionType actionType, string objectId, string[] to, List<object> filters, string[] excludeIds, int? maxRecipients, string data, string title, FacebookDelegate callback);
		void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback);
	}
}
