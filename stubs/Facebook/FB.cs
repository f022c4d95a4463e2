// Stands in for the Facebook SDK: prints the app event it would log.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FB
{
	public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
	{
		string text = parameters == null ? string.Empty : string.Join(",", parameters.Select(p => p.Key + "=" + p.Value));
		Debug.Log(string.Format("[Facebook] event {0} {1} {2}", logEvent, valueToSum, text));
	}
}
