// Stands in for the Facebook SDK's MiniJSON: JSON text to and from Dictionary<string, object>,
// List<object>, string, long, double, bool and null, built on System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Facebook.MiniJSON
{
	/// <summary>
	/// Maps JSON text to nested dictionaries, lists, strings, longs, doubles, bools and nulls and
	/// back, parsing through JsonDocument and writing through Utf8JsonWriter.
	/// </summary>
	public static class Json
	{
		/// <summary>
		/// Null for null or malformed text.
		/// </summary>
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
					return FromElement(document.RootElement);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object FromElement(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject())
						dict[property.Name] = FromElement(property.Value);
					return dict;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in element.EnumerateArray())
						list.Add(FromElement(item));
					return list;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					long number;
					if (element.TryGetInt64(out number))
						return number;
					return element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}

		public static string Serialize(object obj)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
					Write(writer, obj);
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		static void Write(Utf8JsonWriter writer, object obj)
		{
			switch (obj)
			{
				case null:
					writer.WriteNullValue();
					break;
				case string text:
					writer.WriteStringValue(text);
					break;
				case bool flag:
					writer.WriteBooleanValue(flag);
					break;
				case IDictionary dict:
					writer.WriteStartObject();
					foreach (DictionaryEntry entry in dict)
					{
						writer.WritePropertyName(entry.Key.ToString());
						Write(writer, entry.Value);
					}
					writer.WriteEndObject();
					break;
				case IEnumerable list:
					writer.WriteStartArray();
					foreach (object item in list)
						Write(writer, item);
					writer.WriteEndArray();
					break;
				case sbyte or byte or short or ushort or int or uint or long:
					writer.WriteNumberValue(Convert.ToInt64(obj));
					break;
				case ulong number:
					writer.WriteNumberValue(number);
					break;
				case float or double or decimal:
					writer.WriteNumberValue(Convert.ToDouble(obj));
					break;
				default:
					writer.WriteStringValue(obj.ToString());
					break;
			}
		}
	}
}
