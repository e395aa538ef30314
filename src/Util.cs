using UnityEngine;
using System.Collections.Generic;
using Facebook.MiniJSON;

/// <summary>
/// Logging and the readers of MainMenu's Graph answers.
/// </summary>
public static class Util
{
	public static void Log(string message)
	{
		Debug.Log(message);
	}

	public static void LogError(string message)
	{
		Debug.LogError(message);
	}

	/// <summary>
	/// Graph path of a user's picture; redirect=false makes the answer JSON holding the picture's
	/// address (see DeserializePictureURLString).
	/// </summary>
	public static string GetPictureURL(string facebookID, int width, int height)
	{
		return "/" + facebookID + "/picture?width=" + width + "&height=" + height + "&redirect=false";
	}

	/// <summary>
	/// The id and first_name of the profile answer.
	/// </summary>
	public static Dictionary<string, string> DeserializeJSONProfile(string response)
	{
		Dictionary<string, object> responseObject = (Dictionary<string, object>)Json.Deserialize(response);
		Dictionary<string, string> profile = new Dictionary<string, string>();
		profile["id"] = (string)responseObject["id"];
		profile["first_name"] = (string)responseObject["first_name"];
		return profile;
	}

	/// <summary>
	/// The raw entries under friends (or invitable_friends); empty when the answer has none.
	/// </summary>
	public static List<object> DeserializeJSONFriends(string response, bool invitable)
	{
		Dictionary<string, object> responseObject = (Dictionary<string, object>)Json.Deserialize(response);
		object friendsEdge;
		if (!responseObject.TryGetValue(invitable ? "invitable_friends" : "friends", out friendsEdge))
			return new List<object>();
		return (List<object>)((Dictionary<string, object>)friendsEdge)["data"];
	}

	/// <summary>
	/// The score entries (each with user and score) of an app scores answer.
	/// </summary>
	public static List<object> DeserializeScores(string response)
	{
		Dictionary<string, object> responseObject = (Dictionary<string, object>)Json.Deserialize(response);
		return (List<object>)responseObject["data"];
	}

	/// <summary>
	/// One RequestData per app request: its id, the sender's id and name, and its message as what
	/// is asked for.
	/// </summary>
	public static List<RequestData> DeserializeRequests(string response)
	{
		Dictionary<string, object> responseObject = (Dictionary<string, object>)Json.Deserialize(response);
		List<RequestData> requests = new List<RequestData>();
		foreach (object item in (List<object>)responseObject["data"])
		{
			Dictionary<string, object> request = (Dictionary<string, object>)item;
			Dictionary<string, object> from = (Dictionary<string, object>)request["from"];
			RequestData requestData = new RequestData();
			requestData.RequestID = (string)request["id"];
			requestData.SenderID = (string)from["id"];
			requestData.SenderName = (string)from["name"];
			requestData.AskingFor = (string)request["message"];
			requests.Add(requestData);
		}
		return requests;
	}

	/// <summary>
	/// The address under data.url of a picture answer.
	/// </summary>
	public static string DeserializePictureURLString(string response)
	{
		return PictureURL((Dictionary<string, object>)Json.Deserialize(response));
	}

	static string PictureURL(Dictionary<string, object> picture)
	{
		Dictionary<string, object> data = (Dictionary<string, object>)picture["data"];
		return (string)data["url"];
	}

	/// <summary>
	/// Replaces MainMenu.InvitableFriends (invitable) or MainMenu.PlayingFriends with the raw
	/// entries' id, first name and picture address.
	/// </summary>
	public static void GetFriendList(List<object> rawFriends, bool invitable)
	{
		List<FriendsDetails> friendsList = new List<FriendsDetails>();
		foreach (object item in rawFriends)
		{
			Dictionary<string, object> friend = (Dictionary<string, object>)item;
			FriendsDetails details = new FriendsDetails();
			details.ID = (string)friend["id"];
			details.FirstName = (string)friend["first_name"];
			details.ImageURL = PictureURL((Dictionary<string, object>)friend["picture"]);
			friendsList.Add(details);
		}
		if (invitable)
			MainMenu.InvitableFriends = friendsList;
		else
			MainMenu.PlayingFriends = friendsList;
	}
}
