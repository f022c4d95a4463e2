namespace LanvoRix.Tracking
{
	/// <summary>
	/// A set of settings values; one T for the whole program, made on first use.
	/// </summary>
	public class SettingsObject<T> : Singleton<T> where T : SettingsObject<T>, new()
	{
	}
}
