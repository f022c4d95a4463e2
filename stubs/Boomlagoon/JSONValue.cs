// Stands in for the Boomlagoon JSON library's JSONValue (its JSONValueType is in src/Boomlagoon/JSON).
namespace Boomlagoon.JSON
{
	/// <summary>
	/// Unlike the Boomlagoon class, this stub cannot hold an array.
	/// </summary>
	public class JSONValue
	{
		public JSONValueType Type { get; private set; }
		public string Str { get; private set; }
		public double Number { get; private set; }
		public bool Boolean { get; private set; }
		public JSONObject Obj { get; private set; }

		public JSONValue(string value)
		{
			Type = JSONValueType.String;
			Str = value;
		}

		public JSONValue(double value)
		{
			Type = JSONValueType.Number;
			Number = value;
		}

		public JSONValue(bool value)
		{
			Type = JSONValueType.Boolean;
			Boolean = value;
		}

		public JSONValue(JSONObject value)
		{
			Type = JSONValueType.Object;
			Obj = value;
		}
	}
}
