// Plain stand-in for the engine's assets (Resources, TextAsset, Sprite, Shader, Material), not the real engine:
// text assets are read from the Resources folder beside the program; sprites, shaders and materials are only names.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>Resources/&lt;path&gt;.txt, .csv or .bytes beside the program as a TextAsset; null when absent.</summary>
		public static Object Load(string path)
		{
			foreach (string ext in new[] { ".txt", ".csv", ".bytes" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			}
			return null;
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] _bytes;
		internal TextAsset(byte[] bytes) { _bytes = bytes; }
		public byte[] bytes { get { return _bytes; } }
		public string text { get { return new UTF8Encoding(false).GetString(_bytes).TrimStart('\uFEFF'); } }
	}

	/// <summary>A blank placeholder image: a name and a size in pixels.</summary>
	public class Sprite : Object
	{
		public Sprite(string name, float width, float height)
		{
			this.name = name;
			rect = new Rect(0, 0, width, height);
		}
		public Rect rect { get; private set; }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
		public Shader shader { get; set; }
	}
}
