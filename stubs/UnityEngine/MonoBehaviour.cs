// Plain stand-in for the engine's MonoBehaviour and coroutines, not the real engine. Messages (Awake, Start, Update,
// OnDestroy, OnEnable, OnClick, ...) are found by name on the most derived type and run by UnityEngine.Player.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

		/// <summary>Runs the method of that name (returning IEnumerator) as a coroutine.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Player.FindMethod(GetType(), methodName, false);
			return m == null ? null : StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[1]), methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (!go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this, methodName = methodName };
			c.stack.Push(routine);
			Player.coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Player.coroutines) if (c.owner == this && c.methodName == methodName) c.done = true;
		}

		/// <summary>Calls the method by name after the given seconds of game time (in a later frame).</summary>
		public void Invoke(string methodName, float time)
		{
			Player.invokes.Add(new Player.Invocation { owner = this, methodName = methodName, due = Time.time + time });
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running coroutine. It may yield null or any other value (next frame), WaitForSeconds, another Coroutine
	/// (waits until that one ends) or an IEnumerator (run inside this one).</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal int lastFrame = -1;
		float resumeAt;
		Coroutine waitFor;

		internal bool Ready { get { return Time.time >= resumeAt && (waitFor == null || waitFor.done); } }

		internal void Step()
		{
			lastFrame = Time.frameCount;
			waitFor = null;
			resumeAt = 0;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (System.Exception e) { Debug.LogException(e); done = true; return; }
				if (!more)
				{
					stack.Pop();
					done = stack.Count == 0;
					// Those waiting for this one go on in the same frame.
					if (done) foreach (Coroutine c in Player.coroutines.ToArray()) if (c.waitFor == this && !c.done) c.Step();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
				waitFor = y as Coroutine;
				return;
			}
		}
	}
}
