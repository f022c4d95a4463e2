using System.Collections.Generic;

namespace LanvoRix
{
	public class AchievementDefinition
	{
		private AchievementManager _manager;
		private bool _shown;

		public AchievementDefinition(AchievementManager manager, string key)
		{
			_manager = manager;
			Key = key;
			Levels = new List<AchievementLevel>();
		}

		public string Key { get; private set; }

		public string Title { get { return Localization.Get("achievement_" + Key); } }

		public string TitleSingular { get { return Localization.Get("achievement_" + Key + "_singular"); } }

		/// <summary>
		/// The tiers in rising order of value.
		/// </summary>
		public List<AchievementLevel> Levels { get; private set; }

		/// <summary>
		/// The number of tiers reached, so Levels[Level] is the next one.
		/// </summary>
		public int Level { get; private set; }

		public int Value { get; private set; }

		public bool Shown
		{
			get { return _shown; }
			set
			{
				if (_shown != value)
				{
					_shown = value;
					_manager.OnAchievementShownChanged(this);
				}
			}
		}

		public AchievementLevel GetLevel(int index)
		{
			return Levels[index];
		}

		/// <summary>
		/// Tiers are reached one step at a time, so the manager hears of each tier on its own even
		/// when one amount passes several.
		/// </summary>
		public void Add(long amount)
		{
			Value += (int)amount;
			bool levelChanged = false;
			while (Level < Levels.Count && Value >= Levels[Level].Value)
			{
				int oldLevel = Level;
				Level = oldLevel + 1;
				levelChanged = true;
				_manager.OnAchievementLevelChanged(this, oldLevel, Level);
			}
			if (!levelChanged)
			{
				_manager.OnAchievementValueChanged(this);
			}
		}

		/// <summary>
		/// Value and level drop to 0 while the manager is resetting.
		/// </summary>
		public void Reset()
		{
			_manager.Reset(this);
		}

		internal void Clear()
		{
			int oldLevel = Level;
			Value = 0;
			Level = 0;
			_manager.OnAchievementLevelChanged(this, oldLevel, 0);
		}
	}
}
