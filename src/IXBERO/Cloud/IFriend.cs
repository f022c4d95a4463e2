/*
 * A friend account with name and uuid, plus per-game info looked up by game uuid.
 */
using System.Collections.Generic;

namespace IXBERO.Cloud
{public interface IFriend
	{
		string AccountUuid { get; }
		string FriendName { get; }
		
		IGameInfo GameData(string gameUuid);
		IList<string> GameUuids { get; }
	}}
