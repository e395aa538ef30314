// Stands in for the Parse cloud backend: an in-memory user table served in call order off the
// main thread, and the host's API to seed users, read them and reset the table.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
	public static class ParseStandIn
	{
		internal class UserRecord
		{
			public string Username;
			public string Password;
			public string FacebookId;
			public Dictionary<string, object> Fields = new Dictionary<string, object>();
		}

		internal static readonly object Gate = new object();
		internal static readonly List<UserRecord> Users = new List<UserRecord>();
		static Task tail = Task.CompletedTask;

		// Each request runs on a pool thread after the ones made before it.
		internal static Task<T> Run<T>(Func<T> work)
		{
			lock (Gate) {
				Task<T> task = tail.ContinueWith(_ => work(), TaskScheduler.Default);
				tail = task;
				return task;
			}
		}

		internal static UserRecord FindByName(string username)
		{
			foreach (UserRecord rec in Users) {
				if (rec.Username == username) {
					return rec;
				}
			}
			return null;
		}

		internal static UserRecord FindByFacebookId(string facebookId)
		{
			foreach (UserRecord rec in Users) {
				if (rec.FacebookId != null && rec.FacebookId == facebookId) {
					return rec;
				}
			}
			return null;
		}

		public static void SeedUser(string username, string password, string facebookId, IDictionary<string, object> fields)
		{
			lock (Gate) {
				if (FindByName(username) != null) {
					throw new ArgumentException("User " + username + " already exists.");
				}
				UserRecord rec = new UserRecord { Username = username, Password = password, FacebookId = facebookId };
				if (fields != null) {
					foreach (KeyValuePair<string, object> pair in fields) {
						rec.Fields[pair.Key] = pair.Value;
					}
				}
				Users.Add(rec);
			}
		}

		// A copy of the user's saved fields, or null when there is no such user.
		public static IDictionary<string, object> GetUserFields(string username)
		{
			lock (Gate) {
				UserRecord rec = FindByName(username);
				return rec == null ? null : new Dictionary<string, object>(rec.Fields);
			}
		}

		public static string GetLinkedFacebookId(string username)
		{
			lock (Gate) {
				UserRecord rec = FindByName(username);
				return rec == null ? null : rec.FacebookId;
			}
		}

		// Blocks until every request made so far (and any made meanwhile) has finished.
		public static void WaitForPending()
		{
			while (true) {
				Task last;
				lock (Gate) {
					last = tail;
				}
				try {
					last.Wait();
				} catch (AggregateException) {
				}
				lock (Gate) {
					if (tail == last) {
						return;
					}
				}
			}
		}

		public static void ResetStandIn()
		{
			WaitForPending();
			lock (Gate) {
				Users.Clear();
				ParseUser.current = null;
				tail = Task.CompletedTask;
			}
		}
	}
}
