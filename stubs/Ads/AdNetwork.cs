// Stands in for the ad network SDK (rewarded videos, interstitials, offerwall). No ads are
// fetched: a video is always there and is watched to the end, an interstitial is a printed
// line, and the offerwall pays a fixed amount of gold at once.
using UnityEngine;
using LanvoRix.Ads;

public class AdNetwork : IVideoProvider, IInterstitialProvider, IOfferwallProvider
{
	public static readonly AdNetwork Instance = new AdNetwork();

	public const int OfferwallReward = 10;

	private IVideoManager _videoManager;
	private IInterstitialManager _interstitialManager;
	private IOfferwallManager _offerwallManager;

	public int VideoWeight() { return 1; }

	public bool IsVideoAvailable() { return true; }

	public string VideoRewardCurrency() { return "Gold"; }

	public void ShowVideo()
	{
		Debug.Log("[Ads] video watched");
		_videoManager.OnVideoWillAppear(this);
		_videoManager.OnVideoCompleted(this, true, "Gold");
	}

	public void SetVideoManager(IVideoManager manager) { _videoManager = manager; }

	public bool AvailableForInterstitialType(InterstitialType type) { return true; }

	public bool IsInterstitialReady(InterstitialType type) { return true; }

	public void PreloadInterstitial(InterstitialType type) { }

	public void ShowInterstitial(InterstitialType type)
	{
		_interstitialManager.OnInterstitialWillAppear(this);
		Debug.Log("[Ads] interstitial " + type);
		_interstitialManager.OnInterstitialDidDisappear(this);
	}

	public bool PullRequestAfterInterstitial(InterstitialType type) { return false; }

	public bool RequireOverlayForInterstitial(InterstitialType type) { return false; }

	public void SetInterstitialManager(IInterstitialManager manager) { _interstitialManager = manager; }

	public bool IsOfferwallAvailable() { return true; }

	public string OfferwallRewardCurrency() { return "Gold"; }

	public bool PullRequestAfterOfferwall() { return false; }

	/// <summary>
	/// The sale offerwall pays double.
	/// </summary>
	public void ShowOfferwall(bool sale)
	{
		int reward = sale ? 2 * OfferwallReward : OfferwallReward;
		Debug.Log("[Ads] offerwall" + (sale ? " (sale)" : string.Empty) + " earned " + reward);
		_offerwallManager.OnOfferwallWillAppear(this);
		_offerwallManager.OnOfferwallRewardEarned(this, reward.ToString());
		_offerwallManager.OnOfferwallDidDisappear(this);
	}

	public void SetOfferwallManager(IOfferwallManager manager) { _offerwallManager = manager; }
}
