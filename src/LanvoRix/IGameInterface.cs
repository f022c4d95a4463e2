/*
 * Game-side services: provider lookup by type, device and country info, screen and video tracking,
 * audio and overlay control, pause and pull-request handlers, server settings, and native
 * bindings.
 */
using System;
using System.Collections.Generic;
using LanvoRix.Ads;
using LanvoRix.Tracking;

namespace LanvoRix
{
	public interface IGameInterface
	{
		/// <summary>
		/// T is limited to reference types.
		/// </summary>
		IEnumerable<T> GetProviders<T>()
			where T : class;
		DeviceFormFactor GetDeviceFormFactor();
		bool RepositionAdmobBanner(int offset);
		void TrackScreenView(string screen);
		void TrackVideoWatched(string provider);
		void RegisterOnApplicationPauseHandler(Action<bool> action);
		long GetUserId();
		bool IsWebServiceAvailable();
		void RegisterPullRequestCompletedHandler(Action action);
		Dictionary<string, string> GetServerSettings();
		void ForcePullRequest();
		void MuteAudio();
		void RestoreAudio();
		long GetTotalMinutesPlayed();
		bool ShowAdInfoPopup();
		void ShowFullscreenOverlay();
		void HideFullscreenOverlay();
		void AddVideoWatched();
		string GetCountryCode();
		INativeBindings GetNativeBindings();
	}
}
