using Boomlagoon.JSON;

namespace LanvoRix.QuanoTro
{
	/// <summary>
	/// Reads one field of a JSON object, or gives the default when the field is absent or of
	/// another type.
	/// </summary>
	public static class JSONParse
	{
		public static string StringField(JSONObject obj, string field, string defaultValue)
		{
			JSONValue value = obj.GetValue(field);
			return value != null && value.Type == JSONValueType.String ? value.Str : defaultValue;
		}

		public static int IntField(JSONObject obj, string field, int defaultValue)
		{
			JSONValue value = obj.GetValue(field);
			return value != null && value.Type == JSONValueType.Number ? (int)value.Number : defaultValue;
		}

		public static bool BoolField(JSONObject obj, string field, bool defaultValue)
		{
			JSONValue value = obj.GetValue(field);
			return value != null && value.Type == JSONValueType.Boolean ? value.Boolean : defaultValue;
		}
	}
}
