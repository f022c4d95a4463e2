/*
 * Holds an access token string with its scope and expiry time, and converts it to and from the
 * key-value dictionary the storage layer uses. The expiry is stored as a tick count, so a loaded
 * value comes back with DateTimeKind.Unspecified. DateTime comparisons use ticks only, so
 * hasExpired still works on it.
 */
using System;
using System.Collections.Generic;
using IXBERO.Storage;

namespace LanvoRix.QuanoTro
{
	public class AccessToken : IStorable
	{
		private const string ScopeKey = "scope";
		private const string TokenKey = "token";
		private const string ExpiresKey = "expires";

		public string Scope { get; private set; }
		public DateTime Expires { get; private set; }
		public string Token { get; private set; }
		/// <summary>
		/// True from 30 seconds before Expires onward; with Expires at 12:00:00 UTC it turns true
		/// at 11:59:30. A default-constructed token has Expires at DateTime.MinValue, so it is
		/// always expired.
		/// </summary>
		public bool hasExpired { get { return Expires <= DateTime.UtcNow.AddSeconds(30); } }
		
		public AccessToken ()
		{
			Token = String.Empty;
			Scope = String.Empty;
			Expires = DateTime.MinValue;
		}
		
		public AccessToken(string token, string scope, DateTime expires){
			Token = token;
			Scope = scope;
			Expires = expires;
		}
		#region IStorable implementation

		/// <summary>
		/// A missing key leaves that property at its current value; a stored value of another type
		/// makes the cast throw InvalidCastException.
		/// </summary>
		void IStorable.FromStorage (IDictionary<string, object> dict)
		{
			if(dict.ContainsKey(ScopeKey))
				Scope = (string)dict[ScopeKey];
			
			if(dict.ContainsKey(TokenKey))
				Token = (string)dict[TokenKey];
			
			if(dict.ContainsKey(ExpiresKey))
				Expires = new DateTime((long)dict[ExpiresKey]);
		}
		
		IDictionary<string, object> IStorable.ToStorage ()
		{
			Dictionary<string, object> result = new Dictionary<string, object>();
			
			result[ScopeKey] = Scope;
			result[TokenKey] = Token;
			result[ExpiresKey] = Expires.Ticks;
		
			return result;
		}
		#endregion
	}
}
