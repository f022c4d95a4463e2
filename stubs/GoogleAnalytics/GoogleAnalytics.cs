// Stands in for the Google Analytics SDK: prints the event it would log.
using UnityEngine;

public static class GoogleAnalytics
{
	public static void LogEvent(string category, string action, string label, long value)
	{
		Debug.Log(string.Format("[Google] event {0} {1} {2} {3}", category, action, label, value));
	}
}
