namespace LanvoRix.Tracking
{
	/// <summary>
	/// An ad conversion ping; repeatable ones may be sent more than once.
	/// </summary>
	public class GoogleConversion : ITrackingEvent
	{
		public string ConversionId { get; protected set; }
		public string Label { get; protected set; }
		public string Value { get; protected set; }
		public bool IsRepeatable { get; protected set; }

		public GoogleConversion (string conversionId, string label, string value, bool isRepeatable)
		{
			ConversionId = conversionId;
			Label = label;
			Value = value;
			IsRepeatable = isRepeatable;
		}
	}
}
