using System;

namespace IXBERO.Core.Utilities
{
	public static class TypeExtensions
	{
		/// <summary>
		/// The type that answers IsAssignableFrom on this runtime: the type itself.
		/// </summary>
		public static Type GetCompatibleTypeInfo(this Type type)
		{
			return type;
		}
	}
}
