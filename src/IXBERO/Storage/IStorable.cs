/*
 * Converts an object to and from a string-keyed dictionary for storage.
 */
namespace IXBERO.Storage
{
	using System.Collections.Generic;

	public interface IStorable
	{		
		void FromStorage(IDictionary<string, object> dict);
		IDictionary<string, object> ToStorage();
	}
}
