using UnityEngine;

namespace LanvoRix.Ads
{
	/// <summary>
	/// A video reward may be had while a video is available and none was watched in the last ten
	/// minutes of game time.
	/// </summary>
	public class VideoRewards2Manager : Singleton<VideoRewards2Manager>
	{
		private const float MinSecondsBetweenRewards = 600f;

		private float _lastWatched = -1f;

		public VideoRewards2Manager()
		{
			Singleton<DefaultVideoManager>.Instance.VideoWatchedEvent += OnVideoWatched;
		}

		private void OnVideoWatched(bool fullView, string reward)
		{
			if (fullView)
			{
				_lastWatched = Time.time;
			}
		}

		/// <summary>
		/// A watch time later than now belongs to an earlier run of the game clock and is left out.
		/// </summary>
		public bool CanGetVideoRewardNow()
		{
			bool waited = _lastWatched < 0f || _lastWatched > Time.time || Time.time - _lastWatched >= MinSecondsBetweenRewards;
			return waited && Singleton<DefaultVideoManager>.Instance.VideoAvailable;
		}
	}
}
