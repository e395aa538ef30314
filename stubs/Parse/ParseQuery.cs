// Stands in for the Parse SDK's ParseQuery<T>: a query over the in-memory user table
// (ParseStandIn); each Where/Order/Limit returns a new query.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
	/// <summary>
	/// This stub only queries the in-memory user table, since T must be ParseUser, unlike the Parse
	/// SDK's ParseQuery, which can query any ParseObject class.
	/// </summary>
	public class ParseQuery<T> where T : ParseUser
	{
		readonly List<Func<Dictionary<string, object>, bool>> conditions = new List<Func<Dictionary<string, object>, bool>>();
		string orderKey;
		/// <summary>
		/// With no Limit call every match is returned here, while the Parse service returns at most
		/// 100 results by default.
		/// </summary>
		int limit = -1;

		internal ParseQuery()
		{
		}

		ParseQuery<T> Copy()
		{
			ParseQuery<T> query = new ParseQuery<T>();
			query.conditions.AddRange(conditions);
			query.orderKey = orderKey;
			query.limit = limit;
			return query;
		}

		public ParseQuery<T> WhereEqualTo(string key, object value)
		{
			ParseQuery<T> query = Copy();
			query.conditions.Add(f => f.ContainsKey(key) && Same(f[key], value));
			return query;
		}

		public ParseQuery<T> WhereContainedIn<TIn>(string key, IEnumerable<TIn> values)
		{
			List<object> list = values.Cast<object>().ToList();
			ParseQuery<T> query = Copy();
			query.conditions.Add(f => f.ContainsKey(key) && list.Any(v => Same(f[key], v)));
			return query;
		}

		public ParseQuery<T> WhereExists(string key)
		{
			ParseQuery<T> query = Copy();
			query.conditions.Add(f => f.ContainsKey(key));
			return query;
		}

		public ParseQuery<T> OrderByDescending(string key)
		{
			ParseQuery<T> query = Copy();
			query.orderKey = key;
			return query;
		}

		public ParseQuery<T> Limit(int count)
		{
			ParseQuery<T> query = Copy();
			query.limit = count;
			return query;
		}

		public Task<IEnumerable<T>> FindAsync()
		{
			return ParseStandIn.Run(() => {
				lock (ParseStandIn.Gate) {
					IEnumerable<ParseStandIn.UserRecord> found = ParseStandIn.Users.Where(rec => conditions.All(c => c(rec.Fields)));
					if (orderKey != null) {
						found = found.OrderByDescending(rec => rec.Fields.ContainsKey(orderKey) ? rec.Fields[orderKey] : null, Comparer<object>.Create(Compare));
					}
					if (limit >= 0) {
						found = found.Take(limit);
					}
					return (IEnumerable<T>)found.Select(rec => (T)ParseUser.FromRecord(rec)).ToList();
				}
			});
		}

		static bool IsNumber(object value)
		{
			TypeCode code = Type.GetTypeCode(value.GetType());
			return code >= TypeCode.SByte && code <= TypeCode.Decimal;
		}

		static bool Same(object a, object b)
		{
			if (a != null && b != null && IsNumber(a) && IsNumber(b)) {
				return Convert.ToDouble(a) == Convert.ToDouble(b);
			}
			return Equals(a, b);
		}

		// Missing values sort lowest; numbers by value; anything else by its text.
		static int Compare(object a, object b)
		{
			if (a == null || b == null) {
				return (a == null ? 0 : 1) - (b == null ? 0 : 1);
			}
			if (IsNumber(a) && IsNumber(b)) {
				return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
			}
			return string.CompareOrdinal(a.ToString(), b.ToString());
		}
	}
}
