/*
 * A received message: uuid, sender install and account uuids, version, type, creation time and
 * data dictionary.
 */
using System;
using System.Collections.Generic;
namespace IXBERO.Cloud
{public interface IReceivedMessage
	{
		string MessageUuid { get; }
		string FromInstallUuid { get; }
		string FromAccountUuid { get; }
		int Version { get; }
		IDictionary<string, object> Data { get; }
		string MessageType { get; }
		DateTime CreatedAt { get; }
		
		
	}}
