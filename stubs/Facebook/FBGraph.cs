// Stands in for the social network's Graph server behind the Facebook SDK: a small in-memory graph
// (users, friendships, app scores, app requests, feed posts) loaded from graph.json beside this file
// or from the file named by the FB_GRAPH_FILE environment variable.
using System;
using System.Collections.Generic;
using System.IO;
using Facebook.MiniJSON;

namespace Facebook
{
	public static class FBGraph
	{
		static bool loaded;
		static string meId;
		static List<Dictionary<string, object>> users;
		static List<Dictionary<string, object>> requests;
		static List<Dictionary<string, string>> feeds;
		static long nextId;

		#region Host and test API

		/// <summary>
		/// Id of the user that Login signs in.
		/// </summary>
		public static string MeId { get { EnsureLoaded(); return meId; } }

		/// <summary>
		/// While set, the user cancels every request dialog.
		/// </summary>
		public static bool CancelDialogs;

		/// <summary>
		/// Replaces the graph with the one in the file; requests and posts start empty.
		/// </summary>
		public static void LoadFile(string path)
		{
			LoadJson(File.ReadAllText(path));
		}

		/// <summary>
		/// Replaces the graph with this JSON: {"me": id, "users": [{"id", "name", "first_name",
		/// "installed" (plays the app), "score" (optional), "friends": [ids], other fields}]}.
		/// Requests and posts start empty.
		/// </summary>
		public static void LoadJson(string json)
		{
			Dictionary<string, object> root = (Dictionary<string, object>)Json.Deserialize(json);
			meId = (string)root["me"];
			users = new List<Dictionary<string, object>>();
			foreach (object user in (List<object>)root["users"])
				users.Add((Dictionary<string, object>)user);
			requests = new List<Dictionary<string, object>>();
			feeds = new List<Dictionary<string, string>>();
			nextId = 900000000001;
			loaded = true;
		}

		/// <summary>
		/// Posts made through FB.Feed, oldest first. Keys: id, from, and FB.Feed's parameter names
		/// (to, link, linkName, linkCaption, linkDescription, picture, mediaSource, actionName,
		/// actionLink, reference).
		/// </summary>
		public static List<Dictionary<string, string>> Feeds { get { EnsureLoaded(); return feeds; } }

		/// <summary>
		/// The pending app requests to this user, in the Graph's shape (id, from {id, name},
		/// to {id, name}, message, action_type, object {id}, data).
		/// </summary>
		public static List<Dictionary<string, object>> RequestsTo(string userId)
		{
			EnsureLoaded();
			return requests.FindAll(request => RecipientId(request) == userId);
		}

		/// <summary>
		/// A friend's request to "me", as if sent from the friend's game; returns its id.
		/// </summary>
		public static string AddRequestToMe(string fromId, string message, OGActionType actionType)
		{
			EnsureLoaded();
			return AddRequest(NextId(), fromId, meId, message, actionType, null, null);
		}

		/// <summary>
		/// Back to the graph file's state.
		/// </summary>
		public static void ResetStandIn()
		{
			loaded = false;
			CancelDialogs = false;
			meId = null;
			users = null;
			requests = null;
			feeds = null;
		}

		#endregion

		static void EnsureLoaded()
		{
			if (loaded)
				return;
			string path = Environment.GetEnvironmentVariable("FB_GRAPH_FILE");
			if (string.IsNullOrEmpty(path))
				path = Path.Combine(StandInFolder(), "graph.json");
			LoadFile(path);
		}

		/// <summary>
		/// stubs/Facebook, found from the running program's folder upwards.
		/// </summary>
		static string StandInFolder()
		{
			DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
			while (dir != null)
			{
				string folder = Path.Combine(dir.FullName, "stubs", "Facebook");
				if (Directory.Exists(folder))
					return folder;
				dir = dir.Parent;
			}
			throw new DirectoryNotFoundException("stubs/Facebook not found above " + AppContext.BaseDirectory);
		}

		static string NextId()
		{
			EnsureLoaded();
			return (nextId++).ToString();
		}

		internal static string IssueAccessToken(string userId)
		{
			return "token_" + userId + "_" + NextId();
		}

		static Dictionary<string, object> FindUser(string id)
		{
			return users.Find(user => (string)user["id"] == id);
		}

		static Dictionary<string, object> UserRef(string id)
		{
			Dictionary<string, object> reference = new Dictionary<string, object>();
			reference["id"] = id;
			Dictionary<string, object> user = FindUser(id);
			if (user != null)
				reference["name"] = user["name"];
			return reference;
		}

		static string RecipientId(Dictionary<string, object> request)
		{
			return (string)((Dictionary<string, object>)request["to"])["id"];
		}

		static bool Installed(Dictionary<string, object> user)
		{
			object installed;
			return user.TryGetValue("installed", out installed) && (bool)installed;
		}

		/// <summary>
		/// The user's friends who play the app (playing true) or who do not (playing false).
		/// </summary>
		static List<Dictionary<string, object>> Friends(Dictionary<string, object> user, bool playing)
		{
			List<Dictionary<string, object>> result = new List<Dictionary<string, object>>();
			object ids;
			if (!user.TryGetValue("friends", out ids))
				return result;
			foreach (object id in (List<object>)ids)
			{
				Dictionary<string, object> friend = FindUser((string)id);
				if (friend != null && Installed(friend) == playing)
					result.Add(friend);
			}
			return result;
		}

		static string AddRequest(string id, string fromId, string toId, string message, OGActionType actionType, string objectId, string data)
		{
			Dictionary<string, object> request = new Dictionary<string, object>();
			request["id"] = id + "_" + toId;
			request["from"] = UserRef(fromId);
			request["to"] = UserRef(toId);
			request["message"] = message;
			request["action_type"] = actionType.ToString().ToLowerInvariant();
			if (objectId != null)
			{
				Dictionary<string, object> obj = new Dictionary<string, object>();
				obj["id"] = objectId;
				request["object"] = obj;
			}
			if (data != null)
				request["data"] = data;
			requests.Add(request);
			return (string)request["id"];
		}

		#region Answers

		internal static FBResult NotLoggedIn()
		{
			return Error("An active access token must be used to query information.", "OAuthException", 2500);
		}

		static FBResult Unsupported(string what)
		{
			return Error("Unsupported request: " + what, "GraphMethodException", 100);
		}

		static FBResult Error(string message, string type, int code)
		{
			Dictionary<string, object> error = new Dictionary<string, object>();
			error["message"] = message;
			error["type"] = type;
			error["code"] = code;
			Dictionary<string, object> body = new Dictionary<string, object>();
			body["error"] = error;
			return new FBResult(Json.Serialize(body), message);
		}

		static FBResult Answer(object body)
		{
			return new FBResult(Json.Serialize(body));
		}

		static Dictionary<string, object> DataOf(object data)
		{
			Dictionary<string, object> body = new Dictionary<string, object>();
			body["data"] = data;
			return body;
		}

		/// <summary>
		/// A Graph path such as "/v2.0/me?fields=...", "/app/scores", "/{id}/apprequests",
		/// "/{id}/picture?redirect=false", "{id}", or a request id to DELETE; "me" is the signed-in user.
		/// </summary>
		internal static FBResult Call(string me, string query, HttpMethod method)
		{
			EnsureLoaded();
			string path = query;
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			int mark = query.IndexOf('?');
			if (mark >= 0)
			{
				path = query.Substring(0, mark);
				foreach (string pair in query.Substring(mark + 1).Split('&'))
				{
					int equals = pair.IndexOf('=');
					if (equals >= 0)
						parameters[pair.Substring(0, equals)] = Uri.UnescapeDataString(pair.Substring(equals + 1));
				}
			}
			List<string> segments = new List<string>(path.Trim('/').Split('/'));
			if (segments.Count > 1 && segments[0].Length > 1 && segments[0][0] == 'v' && char.IsDigit(segments[0][1]))
				segments.RemoveAt(0);
			if (segments[0] == "me")
				segments[0] = me;

			if (method == HttpMethod.DELETE)
			{
				Dictionary<string, object> request = segments.Count == 1 ? requests.Find(r => (string)r["id"] == segments[0]) : null;
				if (request == null)
					return Unsupported("delete " + query);
				requests.Remove(request);
				Dictionary<string, object> success = new Dictionary<string, object>();
				success["success"] = true;
				return Answer(success);
			}

			if (segments.Count == 2 && segments[0] == "app" && segments[1] == "scores")
				return Answer(DataOf(Scores(FindUser(me))));

			Dictionary<string, object> user = FindUser(segments[0]);
			if (user == null)
				return Unsupported("get " + query);
			if (segments.Count == 1)
			{
				string fields;
				parameters.TryGetValue("fields", out fields);
				return Answer(UserFields(user, fields == null ? null : ParseFields(fields)));
			}
			if (segments.Count == 2 && segments[1] == "picture")
				return Answer(Picture());
			if (segments.Count == 2 && segments[1] == "apprequests")
				return Answer(DataOf(RequestsTo(segments[0]).ConvertAll(request => (object)request)));
			return Unsupported("get " + query);
		}

		/// <summary>
		/// Answers the dialog as {"request": id, "to": [ids]} after adding one request per recipient.
		/// </summary>
		internal static FBResult SendRequest(string fromId, string[] to, string message, OGActionType actionType, string objectId, string data)
		{
			string id = NextId();
			List<object> recipients = new List<object>();
			foreach (string toId in to)
			{
				AddRequest(id, fromId, toId, message, actionType, objectId, data);
				recipients.Add(toId);
			}
			Dictionary<string, object> answer = new Dictionary<string, object>();
			answer["request"] = id;
			answer["to"] = recipients;
			return Answer(answer);
		}

		internal static FBResult PostFeed(string fromId, string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string mediaSource, string actionName, string actionLink, string reference)
		{
			Dictionary<string, string> post = new Dictionary<string, string>();
			post["id"] = (string.IsNullOrEmpty(toId) ? fromId : toId) + "_" + NextId();
			post["from"] = fromId;
			post["to"] = string.IsNullOrEmpty(toId) ? fromId : toId;
			post["link"] = link;
			post["linkName"] = linkName;
			post["linkCaption"] = linkCaption;
			post["linkDescription"] = linkDescription;
			post["picture"] = picture;
			post["mediaSource"] = mediaSource;
			post["actionName"] = actionName;
			post["actionLink"] = actionLink;
			post["reference"] = reference;
			feeds.Add(post);
			Dictionary<string, object> answer = new Dictionary<string, object>();
			answer["id"] = post["id"];
			return Answer(answer);
		}

		/// <summary>
		/// Every picture is the blank placeholder beside this file.
		/// </summary>
		static Dictionary<string, object> Picture()
		{
			Dictionary<string, object> data = new Dictionary<string, object>();
			data["url"] = new Uri(Path.Combine(StandInFolder(), "blank.png")).AbsoluteUri;
			return DataOf(data);
		}

		/// <summary>
		/// The scores of the user and the friends who play, highest first.
		/// </summary>
		static List<object> Scores(Dictionary<string, object> user)
		{
			List<Dictionary<string, object>> players = Friends(user, true);
			players.Insert(0, user);
			players = players.FindAll(player => player.ContainsKey("score"));
			players.Sort((a, b) => Convert.ToInt64(b["score"]).CompareTo(Convert.ToInt64(a["score"])));
			List<object> entries = new List<object>();
			foreach (Dictionary<string, object> player in players)
			{
				Dictionary<string, object> entry = new Dictionary<string, object>();
				entry["user"] = UserRef((string)player["id"]);
				entry["score"] = player["score"];
				entries.Add(entry);
			}
			return entries;
		}

		#endregion

		#region Fields

		/// <summary>
		/// One requested field: name, modifiers such as limit(30) or width(128), and the nested
		/// fields(...) list of an edge.
		/// </summary>
		class Field
		{
			public string Name;
			public Dictionary<string, string> Modifiers = new Dictionary<string, string>();
			public List<Field> Fields;
		}

		static List<Field> ParseFields(string text)
		{
			int i = 0;
			return ParseFields(text, ref i);
		}

		/// <summary>
		/// Reads "a,b.limit(3).fields(c,d)" up to a closing bracket or the end.
		/// </summary>
		static List<Field> ParseFields(string text, ref int i)
		{
			List<Field> fields = new List<Field>();
			while (i < text.Length && text[i] != ')')
			{
				Field field = new Field();
				field.Name = ReadName(text, ref i);
				while (i < text.Length && text[i] == '.')
				{
					i++;
					string modifier = ReadName(text, ref i);
					i++; // (
					if (modifier == "fields")
						field.Fields = ParseFields(text, ref i);
					else
					{
						int end = text.IndexOf(')', i);
						field.Modifiers[modifier] = text.Substring(i, end - i);
						i = end;
					}
					i++; // )
				}
				fields.Add(field);
				if (i < text.Length && text[i] == ',')
					i++;
			}
			return fields;
		}

		static string ReadName(string text, ref int i)
		{
			int start = i;
			while (i < text.Length && text[i] != '.' && text[i] != ',' && text[i] != '(' && text[i] != ')')
				i++;
			return text.Substring(start, i - start).Trim();
		}

		/// <summary>
		/// The requested fields of a user (id and name when none are asked): picture, the friends and
		/// invitable_friends edges, or the user's own stored values.
		/// </summary>
		static Dictionary<string, object> UserFields(Dictionary<string, object> user, List<Field> fields)
		{
			if (fields == null)
				fields = ParseFields("id,name");
			Dictionary<string, object> result = new Dictionary<string, object>();
			foreach (Field field in fields)
			{
				object value;
				if (field.Name == "picture")
					result["picture"] = Picture();
				else if (field.Name == "friends")
					result["friends"] = Edge(Friends(user, true), field);
				else if (field.Name == "invitable_friends")
					result["invitable_friends"] = Edge(Friends(user, false), field);
				else if (user.TryGetValue(field.Name, out value))
					result[field.Name] = value;
			}
			return result;
		}

		static Dictionary<string, object> Edge(List<Dictionary<string, object>> members, Field field)
		{
			string limit;
			if (field.Modifiers.TryGetValue("limit", out limit) && int.Parse(limit) < members.Count)
				members = members.GetRange(0, int.Parse(limit));
			List<object> data = new List<object>();
			foreach (Dictionary<string, object> member in members)
				data.Add(UserFields(member, field.Fields));
			return DataOf(data);
		}

		#endregion
	}
}
