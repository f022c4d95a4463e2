using UnityEngine;

namespace IXBERO.Core
{
	/// <summary>
	/// The scene's T; Instance makes a GameObject with a T when the scene has none.
	/// </summary>
	public class SingletonMonobehaviour<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T _instance;

		public static T Instance
		{
			get
			{
				if (InstanceIfAvailable == null)
				{
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				return _instance;
			}
		}

		public static T InstanceIfAvailable
		{
			get
			{
				// A destroyed instance compares equal to null, so the next scene's T is found again.
				if (_instance == null)
				{
					_instance = FindObjectOfType<T>();
				}
				return _instance;
			}
		}

		public static U InstanceAs<U>() where U : class
		{
			return Instance as U;
		}
	}
}
