// Stands in for the Tapjoy SDK: prints the completed action it would report.
using UnityEngine;

public static class Tapjoy
{
	public static void ActionComplete(string actionId)
	{
		Debug.Log(string.Format("[Tapjoy] action {0}", actionId));
	}
}
