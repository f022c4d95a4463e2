/*
 * Read-only view of a token string with its scope, expiry time and expired flag.
 */
using System;

namespace IXBERO.Cloud
{public interface IAccessToken
	{
		string Scope { get; }			
		DateTime Expires { get; }
		string Token { get; }
		bool HasExpired { get; }
	}}
