// Stands in for the account server's player name service: the accounts live in memory, and each
// call is answered at once.
using System;
using System.Collections.Generic;
using System.Linq;
using IXBERO.Cloud;
using IXBERO.Scheduling;

public class PlayernameController : IPlayernameController
{
	private class Account
	{
		public string Name;
		public string Password;
		public string Uuid;
	}

	/// <summary>
	/// Names are matched without regard to case.
	/// </summary>
	private readonly Dictionary<string, Account> _accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
	/// <summary>
	/// The account whose name and id the properties report; null until a create or link succeeds.
	/// </summary>
	private Account _loggedIn;

	public PlayernameController()
	{
		InstallUuid = Guid.NewGuid().ToString();
	}

	public string PlayerName { get { return _loggedIn == null ? null : _loggedIn.Name; } }
	public string PlayerUuid { get { return _loggedIn == null ? null : _loggedIn.Uuid; } }
	public string InstallUuid { get; private set; }
	public bool IsLinkedToPlayerName { get { return _loggedIn != null; } }
	public bool IsPlayerLoggedIn { get { return _loggedIn != null; } }
	/// <summary>
	/// Always true in this stub, which registers nothing; its RegisterInstall throws instead.
	/// </summary>
	public bool IsInstallRegistered { get { return true; } }

	public ICoroutineTask<PlayernameErrors?> CreatePlayerName(string playername, string password)
	{
		if (_accounts.ContainsKey(playername)) {
			return Answer(PlayernameErrors.DuplicatePlayername);
		}
		Account account = new Account { Name = playername, Password = password, Uuid = Guid.NewGuid().ToString() };
		_accounts.Add(playername, account);
		// Creating an account also logs into it, as a successful LinkToPlayerName does.
		_loggedIn = account;
		return Answer(null);
	}

	public ICoroutineTask<PlayernameErrors?> LinkToPlayerName(string playername, string password)
	{
		Account account;
		if (!_accounts.TryGetValue(playername, out account)) {
			return Answer(PlayernameErrors.PlayernameNotFound);
		}
		if (account.Password != password) {
			return Answer(PlayernameErrors.IncorrectPassword);
		}
		_loggedIn = account;
		return Answer(null);
	}

	public bool IsValidPlayername(string playername)
	{
		return playername != null && playername.Length >= 3 && playername.Length <= 20 && playername.All(char.IsLetterOrDigit);
	}

	public bool IsValidPassword(string password)
	{
		return password != null && password.Length >= 6;
	}

	private static ICoroutineTask<PlayernameErrors?> Answer(PlayernameErrors? error)
	{
		CoroutineTask<PlayernameErrors?> task = new CoroutineTask<PlayernameErrors?>();
		task.Finish(error);
		return task;
	}

	public string InstallSecret { get { throw new NotSupportedException(); } }
	public event Action LogoutEvent;
	public ICoroutineTask<PlayernameErrors?> RegisterInstall() { throw new NotSupportedException(); }
	public ICoroutineTask<IAccessToken, PlayernameErrors?> RequestPlayerAccessToken(string resourceName) { throw new NotSupportedException(); }
	public ICoroutineTask<IAccessToken, PlayernameErrors?> RequestInstallAccessToken(string resourceName) { throw new NotSupportedException(); }
	public void ClearInstall() { throw new NotSupportedException(); }
	public void LogOutPlayer() { throw new NotSupportedException(); }
}
