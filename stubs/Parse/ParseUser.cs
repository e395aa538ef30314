// Stands in for the Parse SDK's ParseUser: a user of the in-memory backend (ParseStandIn) with a
// local copy of its fields, which SaveAsync sends and FetchAsync refreshes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseUser
	{
		internal static ParseUser current;

		internal ParseStandIn.UserRecord record;
		internal string facebookId;
		string username;
		string password;
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();
		readonly HashSet<string> changed = new HashSet<string>();

		public static ParseUser CurrentUser {
			get { lock (ParseStandIn.Gate) { return current; } }
		}

		public static ParseQuery<ParseUser> Query {
			get { return new ParseQuery<ParseUser>(); }
		}

		public string Username {
			get { lock (ParseStandIn.Gate) { return username; } }
			set { lock (ParseStandIn.Gate) { username = value; } }
		}

		public string Password {
			set { lock (ParseStandIn.Gate) { password = value; } }
		}

		public bool IsAuthenticated {
			get { lock (ParseStandIn.Gate) { return record != null && current == this; } }
		}

		public object this[string key] {
			get { lock (ParseStandIn.Gate) { return fields[key]; } }
			set {
				lock (ParseStandIn.Gate) {
					fields[key] = value;
					changed.Add(key);
				}
			}
		}

		public bool ContainsKey(string key)
		{
			lock (ParseStandIn.Gate) {
				return fields.ContainsKey(key);
			}
		}

		public T Get<T>(string key)
		{
			object value = this[key];
			if (value is T) {
				return (T)value;
			}
			if (value != null && IsNumber(value.GetType()) && IsNumber(typeof(T))) {
				return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
			}
			if (value == null && !typeof(T).IsValueType) {
				return default(T);
			}
			throw new InvalidCastException("Field " + key + " holds " + (value == null ? "null" : value.GetType().Name) + ", not " + typeof(T).Name + ".");
		}

		static bool IsNumber(Type type)
		{
			TypeCode code = Type.GetTypeCode(type);
			return code >= TypeCode.SByte && code <= TypeCode.Decimal;
		}

		public Task SignUpAsync()
		{
			return ParseStandIn.Run(() => {
				lock (ParseStandIn.Gate) {
					if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password)) {
						throw new InvalidOperationException("A user needs a username and a password to sign up.");
					}
					if (ParseStandIn.FindByName(username) != null) {
						// The Parse SDK reports a sign-up with a taken username as a
						// ParseException; this stub throws InvalidOperationException instead, so
						// code that checks ParseException codes sees a different type.
						throw new InvalidOperationException("Username " + username + " is already taken.");
					}
					record = new ParseStandIn.UserRecord { Username = username, Password = password };
					foreach (KeyValuePair<string, object> pair in fields) {
						record.Fields[pair.Key] = pair.Value;
					}
					changed.Clear();
					ParseStandIn.Users.Add(record);
					current = this;
					return true;
				}
			});
		}

		public static Task<ParseUser> LogInAsync(string username, string password)
		{
			return ParseStandIn.Run(() => {
				lock (ParseStandIn.Gate) {
					ParseStandIn.UserRecord rec = ParseStandIn.FindByName(username);
					if (rec == null || rec.Password != password) {
						// Where this stub throws InvalidOperationException for a wrong name or
						// password, the Parse SDK reports a failed log-in as a ParseException.
						throw new InvalidOperationException("Invalid username or password.");
					}
					current = FromRecord(rec);
					return current;
				}
			});
		}

		// Sends the fields set since the last save or fetch.
		public Task SaveAsync()
		{
			return ParseStandIn.Run(() => {
				lock (ParseStandIn.Gate) {
					if (record == null) {
						throw new InvalidOperationException("The user has not signed up.");
					}
					foreach (string key in changed) {
						record.Fields[key] = fields[key];
					}
					changed.Clear();
					return true;
				}
			});
		}

		// Takes the saved fields; fields set here and not saved yet are kept.
		public Task FetchAsync()
		{
			return ParseStandIn.Run(() => {
				lock (ParseStandIn.Gate) {
					if (record == null) {
						throw new InvalidOperationException("The user has not signed up.");
					}
					foreach (KeyValuePair<string, object> pair in record.Fields) {
						if (!changed.Contains(pair.Key)) {
							fields[pair.Key] = pair.Value;
						}
					}
					facebookId = record.FacebookId;
					return true;
				}
			});
		}

		internal static ParseUser FromRecord(ParseStandIn.UserRecord rec)
		{
			ParseUser user = new ParseUser();
			user.record = rec;
			user.username = rec.Username;
			user.facebookId = rec.FacebookId;
			foreach (KeyValuePair<string, object> pair in rec.Fields) {
				user.fields[pair.Key] = pair.Value;
			}
			return user;
		}
	}
}
