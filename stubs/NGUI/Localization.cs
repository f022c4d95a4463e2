// Plain stand-in for the NGUI widget kit's Localization, not the real kit: reads the CSV Resources/Localization
// (header "KEY,English,Deutsch", one row a key, a field holding a comma or a quote is quoted).
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static Dictionary<string, string[]> _rows;
	static string[] _languages;
	static int _current;

	static Localization()
	{
		Player.Resetting += () => { _rows = null; _current = 0; };
	}

	public static string[] knownLanguages
	{
		get
		{
			Load();
			return _languages;
		}
	}

	/// <summary>Setting a known language sends OnLocalize to every object; an unknown one is ignored.</summary>
	public static string language
	{
		get
		{
			Load();
			return _languages.Length > 0 ? _languages[_current] : "";
		}
		set
		{
			Load();
			int index = System.Array.IndexOf(_languages, value);
			if (index < 0) return;
			_current = index;
			foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
				if (go.transform.parent == null) go.BroadcastMessage("OnLocalize", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>The text of the key in the current language (English when that is empty); the key itself when absent.</summary>
	public static string Get(string key)
	{
		Load();
		string[] row;
		if (key == null || !_rows.TryGetValue(key, out row)) return key;
		string text = _current < row.Length ? row[_current] : "";
		return text.Length > 0 ? text : row.Length > 0 && row[0].Length > 0 ? row[0] : key;
	}

	static void Load()
	{
		if (_rows != null) return;
		_rows = new Dictionary<string, string[]>();
		_languages = new string[0];
		TextAsset asset = Resources.Load("Localization") as TextAsset;
		if (asset == null) return;
		List<List<string>> records = ParseCsv(asset.text);
		if (records.Count == 0) return;
		_languages = records[0].GetRange(1, records[0].Count - 1).ToArray();
		for (int i = 1; i < records.Count; i++)
		{
			List<string> r = records[i];
			if (r.Count < 2 || r[0].Length == 0) continue;
			_rows[r[0]] = r.GetRange(1, r.Count - 1).ConvertAll(t => t.Replace("\\n", "\n")).ToArray();
		}
	}

	/// <summary>Rows of fields; a quoted field may hold commas, line breaks and doubled quotes.</summary>
	static List<List<string>> ParseCsv(string text)
	{
		var records = new List<List<string>>();
		var record = new List<string>();
		var field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c != '"') field.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { record.Add(field.ToString()); field.Clear(); }
			else if (c == '\n' || c == '\r')
			{
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
				record.Add(field.ToString());
				field.Clear();
				if (record.Count > 1 || record[0].Length > 0) records.Add(record);
				record = new List<string>();
			}
			else field.Append(c);
		}
		record.Add(field.ToString());
		if (record.Count > 1 || record[0].Length > 0) records.Add(record);
		return records;
	}
}
