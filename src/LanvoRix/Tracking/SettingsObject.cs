namespace LanvoRix.Tracking
{
	/// <summary>
	/// A set of settings values; one T for the whole program, made on first use.
	/// </summary>
	public class SettingsObject<T> where T : SettingsObject<T>, new()
	{
		private static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new T();
				}
				return _instance;
			}
		}
	}
}
