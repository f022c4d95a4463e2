// Stands in for the Boomlagoon JSON library's JSONObject: the values of one JSON object by key.
using System.Collections.Generic;

namespace Boomlagoon.JSON
{
	public class JSONObject
	{
		private readonly Dictionary<string, JSONValue> values = new Dictionary<string, JSONValue>();

		public JSONObject()
		{
		}

		/// <summary>
		/// A key added again replaces its value.
		/// </summary>
		public void Add(string key, JSONValue value)
		{
			values[key] = value;
		}

		public bool ContainsKey(string key)
		{
			return values.ContainsKey(key);
		}

		/// <summary>
		/// Null when the key is absent.
		/// </summary>
		public JSONValue GetValue(string key)
		{
			JSONValue value;
			values.TryGetValue(key, out value);
			return value;
		}
	}
}
