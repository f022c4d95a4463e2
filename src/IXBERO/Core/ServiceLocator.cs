using System;
using System.Collections.Generic;

namespace IXBERO.Core
{
	/// <summary>
	/// Services by the type they are registered as; a later Register replaces the earlier one.
	/// </summary>
	public static class ServiceLocator
	{
		private static Dictionary<Type, object> _services = new Dictionary<Type, object>();

		public static void Register<T>(T service)
		{
			_services[typeof(T)] = service;
		}

		public static T Find<T>()
		{
			object service;
			if (_services.TryGetValue(typeof(T), out service))
			{
				return (T)service;
			}
			return default(T);
		}
	}
}
