using System.Collections.Generic;

namespace IXBERO.Storage
{
	/// <summary>
	/// A dictionary that is an IStorable, for when nested collections aren't possible or annoying
	/// </summary>
	public class StorableDictionary<GenericValue> : Dictionary<string,GenericValue>, IStorable
	{
		public StorableDictionary()
		{
		}
		
		#region IStorable implementation
		public void FromStorage(IDictionary<string, object> dict)
		{
			Clear();

			foreach(KeyValuePair<string,object> pair in dict)
			{
				// Add throws on a duplicate key, which a dictionary source can't contain.
				this.Add(pair.Key,(GenericValue)pair.Value);
			}
		}

		public IDictionary<string, object> ToStorage()
		{
			Dictionary<string,object> saveVals = new Dictionary<string, object>();

			foreach(KeyValuePair<string,GenericValue> pair in this)
			{
				saveVals.Add(pair.Key,pair.Value);
			}
			
			return saveVals;
		}
		#endregion
	}
	
	/// <summary>
	/// List that is also storable. Extends a list. Will still be sorted by addition order, and will store
	/// a dictionary in which each value has a key that indexes its position in the list.
	/// </summary>
	public class StorableList<GenericType> : List<GenericType>, IStorable
	{
		public StorableList()
		{
		}
		
		public void FromStorage(IDictionary<string, object> dict)
		{
			Clear();
			// Each value is read by its position key, whatever order the dictionary enumerates in.
			for(int i=0;i<dict.Count;i++)
			{
				Add((GenericType)dict[i.ToString()]);	
			}
		}

		public IDictionary<string, object> ToStorage()
		{
			Dictionary<string,object> saveVals = new Dictionary<string, object>();
			// Keys are the positions as text, so a list of three becomes "0", "1", "2".
			for(int i=0;i<Count;i++)
			{
				GenericType value = this[i];
				saveVals.Add(i.ToString(),value);
			}
			return saveVals;
		}
	}
}
