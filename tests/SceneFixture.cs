using System.Reflection;

using UnityEngine;

using IXBERO.Core;
using LanvoRix.Ads;

using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a new game in the Game scene, as the loading screen would, and plays it as the start's commands
/// do (Host.cs). Make one per test, or derive the test class from it.
/// </summary>
public class SceneFixture
{
	public SceneFixture()
	{
		Player.Reset();
		// The video rewards outlive a test's player, as a new game's do not: no video is watched yet.
		typeof(VideoRewards2Manager).GetField("_lastWatched", BindingFlags.NonPublic | BindingFlags.Instance)
			.SetValue(LanvoRix.Singleton<VideoRewards2Manager>.Instance, -1f);
		Scenes.Register();
		CIGLoadingScreen.MarkNewGame();
		Assert.True(Host.LoadScene("Game"), "the Game scene did not load");
	}

	public T Find<T>() where T : Object
	{
		return Object.FindObjectOfType<T>();
	}

	public CIGGameState Game { get { return Find<CIGGameState>(); } }

	public decimal Balance(string currency)
	{
		return Game.Balance.GetValue(currency);
	}

	public T OnTop<T>() where T : State
	{
		T state = Top as T;
		Assert.True(state != null, "on top: " + Top.GetType().Name);
		return state;
	}

	public void CloseAllPopups()
	{
		while (Host.Popup() != null)
		{
			Click("ClosePopup");
		}
	}

	/// <summary>
	/// The state whose view is on top: the open popup, else the HUD's state.
	/// </summary>
	public State Top
	{
		get { return Host.Top(); }
	}

	/// <summary>
	/// Like the start's click: calls the method of the state on top, then runs one frame.
	/// </summary>
	public object Click(string method, params object[] args)
	{
		object result = Host.Click(method, args);
		Host.Frame();
		return result;
	}

	public void Tap(string name)
	{
		Host.Tap(name);
		Host.Frame();
	}

	public void Drag(string name, float dx, float dy)
	{
		Host.Drag(name, dx, dy);
		Host.Frame();
	}

	public void Wait(float seconds)
	{
		Host.Wait(seconds);
	}

	public string Screen()
	{
		return Host.Screen();
	}
}
