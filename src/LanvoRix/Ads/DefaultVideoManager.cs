using System;

namespace LanvoRix.Ads
{
	/// <summary>
	/// Shows rewarded videos through the ad network and passes on what the network reports.
	/// </summary>
	public class DefaultVideoManager : Singleton<DefaultVideoManager>, IVideoManager
	{
		private IVideoProvider _provider;

		public event Action<bool, string> VideoWatchedEvent;
		public event Action VideoFailedEvent;
		public event Action<bool> VideoAvailabilityChangedEvent;

		public DefaultVideoManager()
		{
			_provider = AdNetwork.Instance;
			_provider.SetVideoManager(this);
		}

		public bool VideoAvailable { get { return _provider.IsVideoAvailable(); } }

		/// <summary>
		/// Without a video to show, the listeners hear of a failure.
		/// </summary>
		public void ShowVideo()
		{
			if (_provider.IsVideoAvailable())
			{
				_provider.ShowVideo();
			}
			else
			{
				OnVideoFailed(_provider);
			}
		}

		public void OnVideoAvailabilityChanged(IVideoProvider provider, bool available)
		{
			if (VideoAvailabilityChangedEvent != null)
			{
				VideoAvailabilityChangedEvent(available);
			}
		}

		public void OnVideoWillAppear(IVideoProvider provider)
		{
		}

		public void OnVideoCompleted(IVideoProvider provider, bool fullView, string reward)
		{
			if (VideoWatchedEvent != null)
			{
				VideoWatchedEvent(fullView, reward);
			}
		}

		public void OnVideoFailed(IVideoProvider provider)
		{
			if (VideoFailedEvent != null)
			{
				VideoFailedEvent();
			}
		}
	}
}
