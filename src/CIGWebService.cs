using System.Collections.Generic;
using System.Linq;

using IXBERO.Core;

/// <summary>
/// The game's web service: pulls the API properties from the game server when it starts and
/// again every minute.
/// </summary>
public class CIGWebService : SingletonMonobehaviour<CIGWebService>
{
	private const float PullInterval = 60f;

	private Dictionary<string, string> properties = new Dictionary<string, string>();

	void Awake()
	{
		Pull();
	}

	void Pull()
	{
		properties = GameServer.PullProperties();
		Invoke("Pull", PullInterval);
	}

	/// <summary>
	/// Null when the server did not send the property.
	/// </summary>
	public string GetApiProperty(string key)
	{
		string value;
		properties.TryGetValue(key, out value);
		return value;
	}

	/// <summary>
	/// What is on sale, from the comma separated property "sale".
	/// </summary>
	public List<string> Sale
	{
		get
		{
			string sale = GetApiProperty("sale") ?? string.Empty;
			return sale.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToList();
		}
	}
}
