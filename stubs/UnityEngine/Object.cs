// Plain stand-in for the engine's object base (UnityEngine.Object), not the real engine: no rendering, no assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		[SerializeField] string m_Name = "";
		internal bool destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		/// <summary>A destroyed object compares equal to null, like the engine's objects.</summary>
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] found = FindObjectsOfType<T>();
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>Objects of active GameObjects; T may be GameObject or a component type.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var result = new List<T>();
			foreach (GameObject go in Player.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (go is T) result.Add(go as T);
				foreach (Component c in go.components) if (c is T) result.Add(c as T);
			}
			return result.ToArray();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.keepOnLoad = true;
		}

		/// <summary>Inside a frame (Player.Tick) the object goes at the end of the frame, like the engine; outside one
		/// (a host's or a test's own call) at once.</summary>
		public static void Destroy(Object obj)
		{
			if (IsNull(obj)) return;
			if (Player.inFrame) { if (!Player.destroyQueue.Contains(obj)) Player.destroyQueue.Add(obj); }
			else DestroyImmediate(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			if (obj is GameObject go)
			{
				foreach (GameObject g in go.Subtree())
					foreach (Component c in g.components.ToArray()) c.Remove();
				foreach (GameObject g in go.Subtree()) { g.destroyed = true; Player.objects.Remove(g); }
				go.transform.DetachFromParent();
			}
			else if (obj is Component c && !(obj is Transform)) c.Remove();
		}

		public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }

		/// <summary>Clones the GameObject (or a component's GameObject, answering the clone's component) with its children.
		/// Components get their fields copied; a reference to anything inside the cloned hierarchy points at its
		/// clone. The clones' Awake runs after all copying, if the clone is active (else when activated).</summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<Object, Object>();
			Player.deferAwake++;
			try
			{
				GameObject clone = CloneObject(source, map);
				clone.name = source.name + "(Clone)";
				foreach (var pair in map)
					if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
				foreach (Object o in map.Values) if (o is MonoBehaviour b) Player.pendingAwake.Add(b);
				if (parent != null) clone.transform.SetParent(parent, false);
			}
			finally { Player.EndDefer(); }
			return (T)map[original];
		}

		static GameObject CloneObject(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name);
			go.tag = src.tag;
			go.selfActive = src.activeSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
				if (!(c is Transform)) map[c] = go.Attach(c.GetType());
			foreach (Transform child in src.transform)
			{
				GameObject copy = CloneObject(child.gameObject, map);
				copy.transform.SetParent(go.transform, false);
			}
			return go;
		}

		/// <summary>Copies the fields but delegates and collections other than arrays and lists (those are copied, not
		/// shared), as the engine serializes them.</summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).enabledSelf = b.enabledSelf;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					if (typeof(Delegate).IsAssignableFrom(ft)) continue;
					object v = f.GetValue(from);
					if (v is Array a)
					{
						Array copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
						v = copy;
					}
					else if (v is IList list && ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
					{
						var copy = (IList)Activator.CreateInstance(ft);
						foreach (object e in list) copy.Add(Remap(e, map));
						v = copy;
					}
					else if (v is IEnumerable && !(v is string)) continue;
					f.SetValue(to, Remap(v, map));
				}
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			return v is Object o && map.TryGetValue(o, out Object clone) ? clone : v;
		}
	}
}
