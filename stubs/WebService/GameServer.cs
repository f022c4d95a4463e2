// Stands in for the game's web server: its reply to the web service's pull is the set of API
// properties in stubs/WebService/properties.txt (key=value lines, # starts a comment), copied
// beside the program. A test may replace the reply with SetProperties.
using System;
using System.Collections.Generic;
using System.IO;

public static class GameServer
{
	private static Dictionary<string, string> _properties;

	public static Dictionary<string, string> PullProperties()
	{
		if (_properties == null)
		{
			_properties = ReadFile(Path.Combine(AppContext.BaseDirectory, "stubs", "WebService", "properties.txt"));
		}
		return new Dictionary<string, string>(_properties);
	}

	/// <summary>
	/// Replaces the reply; null goes back to the file's.
	/// </summary>
	public static void SetProperties(Dictionary<string, string> properties)
	{
		_properties = properties == null ? null : new Dictionary<string, string>(properties);
	}

	private static Dictionary<string, string> ReadFile(string path)
	{
		Dictionary<string, string> properties = new Dictionary<string, string>();
		if (!File.Exists(path))
		{
			return properties;
		}
		foreach (string line in File.ReadAllLines(path))
		{
			int split = line.IndexOf('=');
			if (line.TrimStart().StartsWith("#") || split < 0)
			{
				continue;
			}
			properties[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
		}
		return properties;
	}
}
