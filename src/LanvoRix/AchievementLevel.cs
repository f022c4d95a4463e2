namespace LanvoRix
{
	/// <summary>
	/// One tier of an achievement: reached when the achievement's value gets to Value.
	/// </summary>
	public class AchievementLevel
	{
		public int Value { get; private set; }
		public Currencies Reward { get; private set; }

		public AchievementLevel(int value, Currencies reward)
		{
			Value = value;
			Reward = reward;
		}
	}
}
