// Plain stand-in for the engine's scene manager, not the real engine: a scene is a builder the host registers.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The stand-in's own addition: the builder that creates the objects of a scene.</summary>
		public static void Register(string name, System.Action build) { Player.scenes[name] = build; }

		/// <summary>At the end of the current frame (or at the next Tick) every object not kept by DontDestroyOnLoad is
		/// destroyed, the scene's builder runs, then the new objects' Awakes.</summary>
		public static void LoadScene(string sceneName) { Player.pendingScene = sceneName; }

		/// <summary>The stand-in's own addition: the objects without a parent, active or not, in order of creation.</summary>
		public static GameObject[] GetRootObjects() { return Player.objects.FindAll(g => g.transform.parent == null).ToArray(); }
	}
}
