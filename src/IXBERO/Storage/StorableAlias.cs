using System;

namespace IXBERO.Storage
{
	/// <summary>
	/// these are useful to indicate when a type was renamed or moved, or if you
	/// assign the FullType to a new type/object.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class,Inherited=false,AllowMultiple=true)]
	public class StorableAlias : Attribute
	{
		private string _fullName;
			
		public StorableAlias(string fullName)
		{
			_fullName = fullName;	
		}
		
		public string FullName
		{
			get
			{
				return _fullName;	
			}	
			set
			{
				_fullName = value;	
			}
		}
	}

}
