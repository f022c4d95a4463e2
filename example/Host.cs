using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;

using UnityEngine;
using UnityEngine.SceneManagement;

using IXBERO.Core;
using LanvoRix;

/// <summary>
/// The engine's part of playing from text, shared by Program and the tests: runs frames, hands the
/// player's button clicks, taps, drags and keys to the scene, and prints what the HUD, the open popup and
/// the island show.
/// </summary>
public static class Host
{
	public const float FrameSeconds = 0.1f;

	public const string Help =
		"click <Method> [args]  press the button [Method] or [Method args] of the view on top\n" +
		"tap <object>           tap the first active object whose name starts so\n" +
		"drag <object> <dx> <dy>\n" +
		"key <KeyCode>          press a key for one frame\n" +
		"wait <seconds>         let game time pass in frames of 0.1 s\n" +
		"show                   print the screen and the island\n" +
		"help";

	public static void Frame()
	{
		Player.Tick(FrameSeconds);
	}

	public static void Wait(float seconds)
	{
		int frames = Math.Max(1, (int)Math.Round(seconds / FrameSeconds));
		for (int i = 0; i < frames; i++)
		{
			Frame();
		}
	}

	/// <summary>
	/// Loads a scene and runs frames until the HUD has entered its state (the game is loaded).
	/// </summary>
	public static bool LoadScene(string name)
	{
		SceneManager.LoadScene(name);
		for (int i = 0; i < 100; i++)
		{
			Frame();
			if (HUD() != null)
			{
				return true;
			}
		}
		return false;
	}

	public static FiniteStateMachine Machine(string rootName)
	{
		GameObject root = GameObject.Find("/" + rootName);
		return root != null ? root.GetComponent<FiniteStateMachine>() : null;
	}

	public static State HUD()
	{
		FiniteStateMachine machine = Machine("HUD");
		return machine != null ? machine.CurrentState : null;
	}

	public static State Popup()
	{
		FiniteStateMachine machine = Machine("Popups");
		State state = machine != null ? machine.CurrentState : null;
		return state != null && state.View != null && state.View.IsOpen ? state : null;
	}

	public static State Top()
	{
		State popup = Popup();
		return popup != null ? popup : HUD();
	}

	/// <summary>
	/// Presses a button of the view on top: one named the method, or the method and its arguments as typed,
	/// that is active and enabled. It calls that public method of the state as the button would; the
	/// overload is picked by the number of arguments, each converted to its parameter's type (enum names,
	/// numbers, text).
	/// </summary>
	public static object Click(string method, params object[] args)
	{
		State state = Top();
		if (state == null)
		{
			throw new InvalidOperationException("no state is on top");
		}
		string withArgs = (method + " " + string.Join(" ", Array.ConvertAll(args, arg => Convert.ToString(arg, CultureInfo.InvariantCulture)))).TrimEnd();
		GameObject shown = Find(state.View.transform, withArgs, true) ?? Find(state.View.transform, method, true);
		UIButton button = shown != null ? shown.GetComponent<UIButton>() : null;
		if (button == null || !button.enabled || !button.isEnabled)
		{
			throw new MissingMemberException(string.Format("{0} shows no button [{1}]", state.GetType().Name, withArgs));
		}
		// A button calls its state, or else its view (a view's own button, such as a form's link to another).
		foreach (object target in new object[] { state, state.View })
		{
			foreach (MethodInfo info in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
			{
				ParameterInfo[] parameters = info.GetParameters();
				if (info.Name != method || parameters.Length != args.Length)
				{
					continue;
				}
				object[] values = new object[args.Length];
				for (int i = 0; i < args.Length; i++)
				{
					values[i] = ToType(args[i], parameters[i].ParameterType);
				}
				try
				{
					return info.Invoke(target, values);
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}
		throw new MissingMethodException(string.Format("{0} has no {1} with {2} arguments", state.GetType().Name, method, args.Length));
	}

	static object ToType(object arg, Type type)
	{
		if (arg == null || type.IsInstanceOfType(arg))
		{
			return arg;
		}
		if (type.IsEnum)
		{
			return Enum.Parse(type, arg.ToString(), true);
		}
		return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The first active object (depth first, the scene's roots in order) named so, a clone of it included,
	/// else the first whose name starts so.
	/// </summary>
	public static GameObject Find(string prefix)
	{
		foreach (bool exact in new bool[] { true, false })
		{
			foreach (GameObject root in SceneManager.GetRootObjects())
			{
				GameObject found = Find(root.transform, prefix, exact);
				if (found != null)
				{
					return found;
				}
			}
		}
		throw new ArgumentException("no active object named " + prefix + "...");
	}

	static GameObject Find(Transform transform, string prefix, bool exact)
	{
		if (!transform.gameObject.activeSelf)
		{
			return null;
		}
		string name = transform.name;
		if (exact ? name == prefix || name == prefix + "(Clone)" : name.StartsWith(prefix, StringComparison.Ordinal))
		{
			return transform.gameObject;
		}
		for (int i = 0; i < transform.childCount; i++)
		{
			GameObject found = Find(transform.GetChild(i), prefix, exact);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	public static void Tap(string prefix)
	{
		Find(prefix).SendMessage("OnClick");
	}

	public static void Drag(string prefix, float dx, float dy)
	{
		Find(prefix).SendMessage("OnDrag", new Vector2(dx, dy));
	}

	/// <summary>
	/// The HUD's view and the open popup's view: each active widget on a line, a label's text, a sprite's
	/// name, a button's name in brackets. Then the island's objects, one a line.
	/// </summary>
	public static string Screen()
	{
		StringBuilder text = new StringBuilder();
		text.Append("== HUD ==\n");
		AppendWidgets(text, HUD());
		State popup = Popup();
		if (popup != null)
		{
			text.Append("== ").Append(popup.GetType().Name).Append(" ==\n");
			AppendWidgets(text, popup);
		}
		AppendIsland(text);
		return text.ToString();
	}

	/// <summary>
	/// Each active child of /Island: its name; for a building its state, grid position, mirrored, hidden
	/// (its renderer off) and the level its label shows.
	/// </summary>
	static void AppendIsland(StringBuilder text)
	{
		GameObject island = GameObject.Find("/Island");
		if (island == null)
		{
			return;
		}
		text.Append("== Island ==\n");
		foreach (Transform child in island.transform)
		{
			if (!child.gameObject.activeSelf)
			{
				continue;
			}
			text.Append("  ").Append(child.name);
			CIGBuilding building = child.GetComponent<CIGBuilding>();
			if (building != null)
			{
				text.Append(string.Format(CultureInfo.InvariantCulture, " {0} at {1}, {2}", building.state, child.localPosition.x, child.localPosition.y));
				text.Append(child.localScale.x < 0f ? " mirrored" : "");
				text.Append(child.GetComponent<SpriteRenderer>().enabled ? "" : " hidden");
				Transform label = child.GetComponent<UpgradableBuilding>() != null ? child.Find("LevelLabel") : null;
				text.Append(label != null && label.gameObject.activeSelf ? " level " + label.GetComponent<UILabel>().text : "");
			}
			text.Append("\n");
		}
	}

	static void AppendWidgets(StringBuilder text, State state)
	{
		if (state != null && state.View != null && state.View.IsOpen)
		{
			AppendWidgets(text, state.View.transform);
		}
	}

	/// <summary>
	/// Depth first, so a button's caption follows the button.
	/// </summary>
	static void AppendWidgets(StringBuilder text, Transform transform)
	{
		if (!transform.gameObject.activeSelf)
		{
			return;
		}
		foreach (MonoBehaviour widget in transform.GetComponents<MonoBehaviour>())
		{
			string line = null;
			if (!widget.enabled)
			{
				continue;
			}
			if (widget is UILabel)
			{
				line = ((UILabel)widget).text;
			}
			else if (widget is UISprite)
			{
				line = ((UISprite)widget).spriteName;
			}
			else if (widget is UIButton)
			{
				line = "[" + widget.name + "]" + (((UIButton)widget).isEnabled ? "" : " (disabled)");
			}
			if (!string.IsNullOrEmpty(line))
			{
				text.Append("  ").Append(line.Replace("\n", " / "));
				text.Append(widget is UIWidget && ((UIWidget)widget).alpha < 1f ? " (dimmed)\n" : "\n");
			}
		}
		for (int i = 0; i < transform.childCount; i++)
		{
			AppendWidgets(text, transform.GetChild(i));
		}
	}

	/// <summary>
	/// Reads commands until the input ends or the game quits; after each one runs a frame and prints the
	/// screen. A failing command prints one line and the next is read.
	/// </summary>
	public static void Run(TextReader input, TextWriter output)
	{
		string line;
		while (!Player.QuitRequested && (line = input.ReadLine()) != null)
		{
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
			{
				continue;
			}
			output.WriteLine("> " + line.Trim());
			if (words[0] == "help")
			{
				output.WriteLine(Help);
				continue;
			}
			try
			{
				Execute(words, output);
			}
			catch (Exception e)
			{
				output.WriteLine("error: " + e.GetType().Name + ": " + e.Message.Replace("\n", " "));
			}
			output.Write(Screen());
		}
	}

	static void Execute(string[] words, TextWriter output)
	{
		string[] args = words[1..];
		int needed = words[0] switch
		{
			"show" => 0,
			"click" or "tap" or "key" or "wait" => 1,
			"drag" => 3,
			_ => throw new ArgumentException("unknown command " + words[0] + " (try help)")
		};
		if (args.Length < needed)
		{
			throw new ArgumentException("missing arguments (try help)");
		}
		switch (words[0])
		{
		case "click":
			object result = Click(args[0], args[1..]);
			if (result != null)
			{
				output.WriteLine("= " + result);
			}
			break;
		case "tap":
			Tap(args[0]);
			break;
		case "drag":
			Drag(args[0], float.Parse(args[1], CultureInfo.InvariantCulture), float.Parse(args[2], CultureInfo.InvariantCulture));
			break;
		case "key":
			Player.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), args[0], true));
			break;
		case "wait":
			Wait(float.Parse(args[0], CultureInfo.InvariantCulture));
			return;
		}
		Frame();
	}
}
