// Stands in for the Facebook SDK's iOS platform object: keeps the login session and answers FB's
// calls from the in-memory social graph (FBGraph) on a later frame, as the SDK does.
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.MiniJSON;

namespace Facebook
{
	public class IOSFacebook : MonoBehaviour, IFacebook
	{
		bool isLoggedIn;
		string userId = "";
		string accessToken = "";
		DateTime accessTokenExpiresAt;

		public bool IsLoggedIn { get { return isLoggedIn; } }
		public string UserId { get { return userId; } }
		public string AccessToken { get { return accessToken; } }
		public DateTime AccessTokenExpiresAt { get { return accessTokenExpiresAt; } }

		/// <summary>
		/// No session is stored between runs, so the game starts logged out.
		/// </summary>
		public void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			if (onInitComplete != null)
				Host.Later(() => onInitComplete());
		}

		/// <summary>
		/// Signs in the graph's "me" user.
		/// </summary>
		public void Login(string scope, FacebookDelegate callback)
		{
			Host.Later(() => {
				isLoggedIn = true;
				userId = FBGraph.MeId;
				accessToken = FBGraph.IssueAccessToken(userId);
				accessTokenExpiresAt = DateTime.UtcNow.AddDays(60);
				Dictionary<string, object> answer = new Dictionary<string, object>();
				answer["is_logged_in"] = true;
				answer["user_id"] = userId;
				answer["access_token"] = accessToken;
				if (callback != null)
					callback(new FBResult(Json.Serialize(answer)));
			});
		}

		public void Logout()
		{
			isLoggedIn = false;
			userId = "";
			accessToken = "";
			accessTokenExpiresAt = default(DateTime);
		}

		public void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData)
		{
			bool loggedIn = isLoggedIn;
			string me = userId;
			Host.Later(() => {
				FBResult result = loggedIn ? FBGraph.Call(me, query, method) : FBGraph.NotLoggedIn();
				if (callback != null)
					callback(result);
			});
		}

		/// <summary>
		/// With recipients the request goes to each of them. Without any, no one is picked in the
		/// dialog, so it ends cancelled.
		/// </summary>
		public void AppRequest(string message, OGActionType actionType, string objectId, string[] to, List<object> filters, string[] excludeIds, int? maxRecipients, string data, string title, FacebookDelegate callback)
		{
			bool loggedIn = isLoggedIn;
			string me = userId;
			Host.Later(() => {
				FBResult result;
				if (!loggedIn)
				{
					result = FBGraph.NotLoggedIn();
				}
				else if (to == null || to.Length == 0 || FBGraph.CancelDialogs)
				{
					Dictionary<string, object> answer = new Dictionary<string, object>();
					answer["cancelled"] = true;
					result = new FBResult(Json.Serialize(answer));
				}
				else
				{
					result = FBGraph.SendRequest(me, to, message, actionType, objectId, data);
				}
				if (callback != null)
					callback(result);
			});
		}

		public void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback)
		{
			bool loggedIn = isLoggedIn;
			string me = userId;
			Host.Later(() => {
				FBResult result = loggedIn ? FBGraph.PostFeed(me, toId, link, linkName, linkCaption, linkDescription, picture, mediaSource, actionName, actionLink, reference) : FBGraph.NotLoggedIn();
				if (callback != null)
					callback(result);
			});
		}
	}
}
