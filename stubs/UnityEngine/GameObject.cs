// Plain stand-in for the engine's GameObject, not the real engine: a named node holding components; no rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true;
		internal bool keepOnLoad;
		readonly Transform _transform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			_transform = (Transform)Attach(typeof(Transform));
			Player.objects.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		public string tag { get; set; } = "Untagged";
		public Transform transform { get { return _transform; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>Activating runs Awake (first time) and OnEnable of the behaviours that become active in the hierarchy;
		/// deactivating runs their OnDisable.</summary>
		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			Player.ChangeActivation(this, () => selfActive = value);
		}

		internal Component Attach(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Awake (and OnEnable) run at once on an active object, else when it is first activated. As in the
		/// engine, the bare MonoBehaviour is no script and is not added.</summary>
		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(MonoBehaviour))
			{
				Debug.LogError("Can't add the MonoBehaviour base class to '" + name + "'");
				return null;
			}
			Component c = Attach(componentType);
			if (c is MonoBehaviour b && activeInHierarchy) Player.Wake(b);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in components) if (c is T t) list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] found = GetComponentsInChildren<T>(includeInactive);
			return found.Length > 0 ? found[0] : default(T);
		}

		/// <summary>This object and its descendants, depth first; without includeInactive only active ones.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			foreach (GameObject g in Subtree())
				if (includeInactive || g.activeInHierarchy)
					foreach (Component c in g.components) if (c is T t) list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy)
					foreach (Component c in t.gameObject.components) if (c is T found) return found;
			return default(T);
		}

		internal List<GameObject> Subtree()
		{
			var list = new List<GameObject> { this };
			for (int i = 0; i < list.Count; i++)
				foreach (Transform child in list[i].transform) list.Add(child.gameObject);
			return list;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Deliver(new List<GameObject> { this }, methodName, value, options);
		}
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Deliver(Subtree(), methodName, parameter, options);
		}
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		/// <summary>Calls the method on every behaviour of the active objects given.</summary>
		static void Deliver(List<GameObject> targets, string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject g in targets)
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour b && !b.destroyed) received |= Player.Call(b, methodName, value, value != null);
			}
			if (!received && options == SendMessageOptions.RequireReceiver && targets[0])
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + targets[0].name + "!");
		}

		/// <summary>"/Name" is a root object; "A/B" a path of children; only active objects are found.</summary>
		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in Player.objects.ToArray())
			{
				if (go.name != parts[0] || (rooted && go.transform.parent != null) || !go.activeInHierarchy) continue;
				Transform t = go.transform;
				for (int i = 1; i < parts.Length && t != null; i++) t = t.Find(parts[i]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Player.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}
}
