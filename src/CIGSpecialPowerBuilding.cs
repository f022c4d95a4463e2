using IXBERO.Core;
using LanvoRix;

/// <summary>
/// A building that makes power; its text is a description plus the power it makes.
/// </summary>
public class CIGSpecialPowerBuilding : CIGBuilding {

	/// <summary>
	/// While not Normal (or while upgrading) this is the base text with the time left.
	/// </summary>
	protected string InfoText(string description, out bool requireRefresh, out bool canSpeedup) {
		if (state != BuildingState.Normal || IsUpgrading) {
			return base.InfoText(out requireRefresh, out canSpeedup);
		}
		requireRefresh = canSpeedup = false;
		return description + "\n" + string.Format(Localization.Get("power_made"), Formatter.Instance.GameCurrency(Power));
	}
}
