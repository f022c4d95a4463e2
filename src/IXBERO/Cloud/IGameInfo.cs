/*
 * Named game info exposing its data as a string-keyed object dictionary.
 */
using System.Collections.Generic;

namespace IXBERO.Cloud
{public interface IGameInfo 
	{
		IDictionary<string, object> Data { get; }
		string Name { get; }
	}}
