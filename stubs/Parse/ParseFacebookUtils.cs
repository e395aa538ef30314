// Stands in for the Parse SDK's ParseFacebookUtils: links a user of the in-memory backend
// (ParseStandIn) to a social id and logs in by that id.
using System;
using System.Threading.Tasks;

namespace Parse
{
	public static class ParseFacebookUtils
	{
		public static bool IsLinked(ParseUser user)
		{
			lock (ParseStandIn.Gate) {
				return user.facebookId != null;
			}
		}

		public static Task LinkAsync(ParseUser user, string facebookId, string accessToken, DateTime expiration)
		{
			return ParseStandIn.Run(() => {
				lock (ParseStandIn.Gate) {
					if (user.record == null) {
						throw new InvalidOperationException("The user has not signed up.");
					}
					ParseStandIn.UserRecord other = ParseStandIn.FindByFacebookId(facebookId);
					if (other != null && other != user.record) {
						throw new InvalidOperationException("This Facebook account is already linked to another user.");
					}
					user.record.FacebookId = facebookId;
					user.facebookId = facebookId;
					return true;
				}
			});
		}

		// Logs in the user linked to the id; with none, signs up a new user linked to it.
		public static Task<ParseUser> LogInAsync(string facebookId, string accessToken, DateTime expiration)
		{
			return ParseStandIn.Run(() => {
				lock (ParseStandIn.Gate) {
					ParseStandIn.UserRecord rec = ParseStandIn.FindByFacebookId(facebookId);
					if (rec == null) {
						rec = new ParseStandIn.UserRecord { Username = Guid.NewGuid().ToString("N"), FacebookId = facebookId };
						ParseStandIn.Users.Add(rec);
					}
					ParseUser.current = ParseUser.FromRecord(rec);
					return ParseUser.current;
				}
			});
		}
	}
}
