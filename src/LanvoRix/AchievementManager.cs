using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LanvoRix
{
	/// <summary>
	/// Holds one AchievementDefinition per CIGEnums.AchievementType name and tells its listeners
	/// when their order, their shown flags or the set of active ones change.
	/// </summary>
	public class AchievementManager : MonoBehaviour
	{
		private const float ActiveCheckInterval = 1f;

		protected Dictionary<string, AchievementDefinition> achievementsByKey;

		/// <summary>
		/// True while an achievement's Reset lets its level drop.
		/// </summary>
		protected bool resetting;

		private List<AchievementDefinition> _active;
		private float _nextActiveCheck;

		public event Action AchievementOrderChanged;
		public event Action<AchievementDefinition> AchievementShownChanged;
		public event Action<IEnumerable<AchievementDefinition>> AchievementsActiveChanged;

		public Dictionary<string, AchievementDefinition> AchievementsByKey { get { return achievementsByKey; } }

		public IEnumerable<AchievementDefinition> Achievements { get { return achievementsByKey.Values; } }

		/// <summary>
		/// The active achievements, nearest to their next tier first (the share of the way from the
		/// last tier reached); equal ones keep the enum order.
		/// </summary>
		public List<AchievementDefinition> SortedAchievements
		{
			get { return Achievements.Where(IsActiveAchievement).OrderByDescending(Progress).ToList(); }
		}

		protected virtual void Awake()
		{
			achievementsByKey = new Dictionary<string, AchievementDefinition>();
			foreach (string key in Enum.GetNames(typeof(CIGEnums.AchievementType)))
			{
				achievementsByKey[key] = new AchievementDefinition(this, key);
			}
		}

		protected virtual void Start()
		{
			_active = Achievements.Where(IsActiveAchievement).ToList();
			_nextActiveCheck = Time.time + ActiveCheckInterval;
		}

		protected virtual void Update()
		{
			if (Time.time < _nextActiveCheck)
			{
				return;
			}
			_nextActiveCheck = Time.time + ActiveCheckInterval;

			List<AchievementDefinition> active = Achievements.Where(IsActiveAchievement).ToList();
			List<AchievementDefinition> changed = active.Except(_active).Union(_active.Except(active)).ToList();
			_active = active;
			if (changed.Count > 0 && AchievementsActiveChanged != null)
			{
				AchievementsActiveChanged(changed);
			}
		}

		/// <summary>
		/// Active while a tier is left to reach.
		/// </summary>
		public virtual bool IsActiveAchievement(AchievementDefinition achievement)
		{
			return achievement.Level < achievement.Levels.Count;
		}

		public virtual void OnAchievementLevelChanged(AchievementDefinition achievement, int oldLevel, int newLevel)
		{
			OnAchievementValueChanged(achievement);
		}

		internal void OnAchievementValueChanged(AchievementDefinition achievement)
		{
			if (AchievementOrderChanged != null)
			{
				AchievementOrderChanged();
			}
		}

		internal void OnAchievementShownChanged(AchievementDefinition achievement)
		{
			if (AchievementShownChanged != null)
			{
				AchievementShownChanged(achievement);
			}
		}

		internal void Reset(AchievementDefinition achievement)
		{
			bool wasResetting = resetting;
			resetting = true;
			achievement.Clear();
			resetting = wasResetting;
		}

		private static float Progress(AchievementDefinition achievement)
		{
			if (achievement.Level >= achievement.Levels.Count)
			{
				return 1f;
			}
			int from = achievement.Level > 0 ? achievement.GetLevel(achievement.Level - 1).Value : 0;
			int to = achievement.GetLevel(achievement.Level).Value;
			return (float)(achievement.Value - from) / (to - from);
		}
	}
}
