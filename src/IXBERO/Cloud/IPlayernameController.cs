/*
 * Player-name account controller covering install registration, name creation or linking,
 * per-resource access-token requests, and logout; async calls return tasks carrying a nullable
 * PlayernameErrors.
 */
using System;
using IXBERO.Scheduling;

namespace IXBERO.Cloud
{public interface IPlayernameController
	{
		ICoroutineTask<PlayernameErrors?> CreatePlayerName(string playername, string password);
		ICoroutineTask<PlayernameErrors?> LinkToPlayerName(string playername, string password);
		
		string PlayerName{get; }
		string PlayerUuid{get; }
		string InstallUuid{get; }
		string InstallSecret{get; }
		bool IsLinkedToPlayerName{get; }
		bool IsPlayerLoggedIn{get; }
		bool IsInstallRegistered{get;}
		
		/// <summary>
		/// Validation checks are synchronous and return only a bool, with no error detail.
		/// </summary>
		bool IsValidPlayername(string playername);
		bool IsValidPassword(string password);
		
		event Action LogoutEvent;
		ICoroutineTask<PlayernameErrors?> RegisterInstall();
		ICoroutineTask<IAccessToken, PlayernameErrors?> RequestPlayerAccessToken(string resourceName);
		ICoroutineTask<IAccessToken, PlayernameErrors?> RequestInstallAccessToken(string resourceName);
		void ClearInstall();
		void LogOutPlayer();
	}}
