// Stands in for the Adjust tracking SDK: prints the event or revenue it would send.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Adjust
{
	public static void trackEvent(string eventToken, Dictionary<string, string> parameters)
	{
		string text = parameters == null ? string.Empty : string.Join(",", parameters.Select(p => p.Key + "=" + p.Value));
		Debug.Log(string.Format("[Adjust] event {0} {1}", eventToken, text));
	}

	public static void trackRevenue(double amount)
	{
		Debug.Log(string.Format("[Adjust] revenue {0}", amount));
	}
}
