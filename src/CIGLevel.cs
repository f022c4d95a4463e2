using LanvoRix;

/// <summary>
/// One level of the player: the XP needed to reach it and the reward for reaching it.
/// </summary>
public class CIGLevel {
	public CIGLevel(long xp, Currencies reward) {
		XP = xp;
		Reward = reward;
	}

	public long XP { get; private set; }

	public Currencies Reward { get; private set; }
}
