/*
 * Obsolete player-name controller with the same account members as IPlayernameController, but its
 * async calls return the obsolete untyped ICoroutineTask.
 */
using System;

namespace LanvoRix.QuanoTro
{
	[System.Obsolete]
	public interface IQuanoTroController
	{
		ICoroutineTask CreatePlayerName(string playername, string password);
		ICoroutineTask LinkToPlayerName(string playername, string password);
	
		string PlayerName{get; }
		string PlayerUuid{get; }
		string InstallUuid{get; }
		string InstallSecret{get; }
		bool IsLinkedToPlayerName{get; }
		bool IsPlayerLoggedIn{get; }
		bool IsInstallRegistered{get;}
		
		bool IsValidPlayername(string playername);
		bool IsValidPassword(string password);
		
		ICoroutineTask RegisterInstall();
		/// <summary>
		/// ClearInstall and LogOutPlayer are synchronous.
		/// </summary>
		void ClearInstall();
		void LogOutPlayer();
	}
}
