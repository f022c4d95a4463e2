namespace LanvoRix.Tracking
{
	/// <summary>
	/// The Tapjoy action ids of the game's completed actions.
	/// </summary>
	public class TapjoySettings : SettingsObject<TapjoySettings>
	{
		public string TapjoyTutorialCompletedActionID { get { return "tutorial_completed"; } }
		public string Tapjoy50EmployeesActionID { get { return "employees_50"; } }
		public string Tapjoy100EmployeesActionID { get { return "employees_100"; } }
		public string Tapjoy150EmployeesActionID { get { return "employees_150"; } }
	}
}
