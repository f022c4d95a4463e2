namespace Boomlagoon.JSON
{
	/// <summary>
	/// Enum representing 
	/// the type of a JSONValue object.
	/// </summary>
	public enum JSONValueType
	{
		/// <summary>
		/// Names the kind of value a JSONValue holds.
		/// </summary>
		String,
		Number,
		Object,
		Array,
		Boolean,
		Null
	}
}
