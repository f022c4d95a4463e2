/*
 * Video provider callbacks: availability changes, appearance, completion with a full-view flag and
 * reward, and failure.
 */
namespace LanvoRix.Ads
{
	public interface IVideoManager
	{
		void OnVideoAvailabilityChanged(IVideoProvider provider, bool available);
		void OnVideoWillAppear(IVideoProvider provider);
		void OnVideoCompleted(IVideoProvider provider, bool fullView, string reward);
		void OnVideoFailed(IVideoProvider provider);
	}
}
