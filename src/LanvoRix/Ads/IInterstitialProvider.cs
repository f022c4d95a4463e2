/*
 * Interstitial types plus a provider contract in which every query and action is keyed by type.
 */
namespace LanvoRix.Ads
{
	public enum InterstitialType
	{
		LoadingScreen,
		LevelUp,
		InGame,
		LevelUpPayer,
		InGamePayer
	}

	/// <summary>
	/// SetInterstitialManager wires up the IInterstitialManager that receives this provider's
	/// callbacks.
	/// </summary>
	public interface IInterstitialProvider
	{
		bool AvailableForInterstitialType(InterstitialType type);
		bool IsInterstitialReady(InterstitialType type);
		void PreloadInterstitial(InterstitialType type);
		void ShowInterstitial(InterstitialType type);
		bool PullRequestAfterInterstitial(InterstitialType type);
		bool RequireOverlayForInterstitial(InterstitialType type);
		void SetInterstitialManager(IInterstitialManager manager);
	}
}
