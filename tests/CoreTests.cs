/*
 * Tests the timer manager and the coroutine scheduler by stepping the player frame by frame, 0.25
 * s of game time per frame. Game timers fire by game time. Clock timers fire by the UTC or local
 * wall clock and are checked once each frame. Coroutines run their first step when started and one
 * more step each frame. They can wait on nested routines or tasks. They can be stopped and
 * restarted, and a task can be paused. Reflection is used to reset the manager's one-per-process
 * guard and to inspect its list of local clock timers.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using IXBERO.Cloud;
using IXBERO.Core;
using IXBERO.Scheduling;
using LanvoRix;
using UnityEngine;

using Xunit;

/// <summary>
/// J22 (TimerManager) and J23 (UnityScheduler).
/// </summary>
public class CoreTests
{
	/// <summary>
	/// TimerManager.Instance makes one manager per process; every test starts a fresh player, so the
	/// guard is lifted to get a manager of this test.
	/// </summary>
	static TimerManager NewTimerManager()
	{
		Player.Reset();
		// Clearing the private static flag lets Instance build a new manager bound to the reset
		// player.
		typeof(TimerManager).GetField("_instanceCreated", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		return TimerManager.Instance;
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++) {
			// Each frame advances game time by a quarter second.
			Player.Tick(0.25f);
		}
	}

	[Fact]
	public void GameTimersFireInOrderRepeatAndCancel()
	{
		TimerManager timers = NewTimerManager();
		var log = new List<string>();
		// Due at 0.25 s (frame 1), then every 0.5 s: frames 3 and 5. The one-shot at 1 s fires in
		// frame 4 and cancels it, so frame 5 logs nothing. The cancelled one-shot at 0.5 s never
		// runs.
		Timer repeating = timers.CreateGameTimer(0.25f, 0.5f, () => log.Add("repeat@" + Time.frameCount));
		timers.CreateOnceGameTimer(1f, () => {
			log.Add("once@" + Time.frameCount);
			repeating.Cancel();
		});
		timers.CreateOnceGameTimer(0.5f, () => log.Add("cancelled")).Cancel();

		Frames(8);

		Assert.Equal(new[] { "repeat@1", "repeat@3", "once@4" }, log);
	}

	[Fact]
	public void OneShotTimersDueInOneFrameAllFireInThatFrame()
	{
		TimerManager timers = NewTimerManager();
		var log = new List<string>();
		timers.CreateOnceGameTimer(0.2f, () => log.Add("game 2"));
		timers.CreateOnceGameTimer(0.1f, () => log.Add("game 1"));
		timers.CreateOnceGameTimer(0.25f, () => log.Add("game 3"));
		timers.CreateClockTimer(DateTime.UtcNow.AddSeconds(-1), () => log.Add("utc 2"));
		timers.CreateClockTimer(DateTime.UtcNow.AddSeconds(-2), () => log.Add("utc 1"));
		timers.CreateClockTimer(DateTime.Now.AddSeconds(-1), () => log.Add("local"));

		Frames(1);

		// All three game timers are due by the first frame's 0.25 s and run in order of due time,
		// not creation. The past clock timers also run by due time, with the UTC ones before the
		// local one.
		Assert.Equal(new[] { "game 1", "game 2", "game 3", "utc 1", "utc 2", "local" }, log);
	}

	[Fact]
	public async System.Threading.Tasks.Task ClockTimersRepeatAtMostOnceAFrameAndCancel()
	{
		TimerManager timers = NewTimerManager();
		int often = 0, hourly = 0, cancelled = 0, zero = 0;
		// A 1 ms interval is due on every frame but fires at most once per frame, giving 3 calls
		// over three frames. The hourly timer fires once and is not due again for an hour.
		timers.CreateClockTimer(DateTime.UtcNow, TimeSpan.FromMilliseconds(1), () => often++);
		timers.CreateClockTimer(DateTime.UtcNow.AddSeconds(-1), TimeSpan.FromHours(1), () => hourly++);
		timers.CreateClockTimer(DateTime.Now.AddSeconds(-1), () => cancelled++).Cancel();

		// A zero interval from midnight can't step forward: created and run on another thread, so a hang times out.
		await System.Threading.Tasks.Task.Run(() => {
			// Its expected three calls in three frames show that it still fires once per frame.
			timers.CreateClockTimer(DateTimeKind.Utc, TimeSpan.Zero, TimeSpan.Zero, () => zero++);
			for (int i = 0; i < 3; i++) {
				System.Threading.Thread.Sleep(20);
				Frames(1);
			}
		}).WaitAsync(TimeSpan.FromSeconds(10));

		Assert.Equal(3, zero);
		Assert.Equal(3, often);
		Assert.Equal(1, hourly);
		Assert.Equal(0, cancelled);
	}

	[Fact]
	public void AClockTimerWithoutAKindIsALocalOne()
	{
		TimerManager timers = NewTimerManager();
		var log = new List<string>();
		DateTime pastWithoutKind = DateTime.SpecifyKind(DateTime.Now.AddSeconds(-1), DateTimeKind.Unspecified);
		// A time without a kind is treated as local, so this timer is already due in frame 1.
		Timer hourly = timers.CreateClockTimer(pastWithoutKind, TimeSpan.FromHours(1), () => log.Add("hourly@" + Time.frameCount));
		timers.CreateClockTimer(DateTime.Now.AddSeconds(0.3), () => log.Add("once@" + Time.frameCount));

		Frames(1);
		// The one-shot 0.3 s ahead is not due in frame 1; after 350 ms it fires in frame 2.
		System.Threading.Thread.Sleep(350);
		Frames(1);
		hourly.Cancel();

		Assert.Equal(new[] { "hourly@1", "once@2" }, log);
		var local = (System.Collections.IList)typeof(TimerManager).GetField("_localClockTimers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(timers);
		// The fired one-shot and the cancelled hourly timer have both left the local clock timer
		// list.
		Assert.Empty(local);
	}

	/// <summary>
	/// Logs one entry per step and yields after each, so a routine with n frames logs n entries and
	/// then "end" on its last resume. With 0 frames it logs only "end".
	/// </summary>
	static IEnumerator<IYieldStatement> Steps(List<string> log, string name, int frames)
	{
		for (int i = 0; i < frames; i++) {
			log.Add(name + i);
			yield return null;
		}
		log.Add(name + " end");
	}

	static IEnumerator<IYieldStatement> WaitFor(List<string> log, Func<IYieldStatement> wait)
	{
		log.Add("outer start");
		// Hands the caller's statement (a nested routine or a task) to the scheduler, which
		// resumes this routine only once that statement is done.
		yield return wait();
		log.Add("outer end");
	}

	[Fact]
	public void TheScenesSchedulerWaitsForAPlayerNameTask()
	{
		// Building the scene registers the IScheduler that the service locator finds.
		new SceneFixture();
		IScheduler scheduler = ServiceLocator.Find<IScheduler>();
		IPlayernameController names = SingletonMonobehaviour<CIGQuanoTroServices>.Instance.Playernames;
		var errors = new List<PlayernameErrors?>();

		// The first login is sent on start, before "alice" exists, so it fails as not found. The
		// second, sent after the account is created, fails on the password.
		scheduler.StartCoroutine(Login(names, errors, "alice", "secret1"));
		names.CreatePlayerName("alice", "secret1");
		scheduler.StartCoroutine(Login(names, errors, "alice", "wrong11"));
		Frames(3);

		Assert.Equal(new PlayernameErrors?[] { PlayernameErrors.PlayernameNotFound, PlayernameErrors.IncorrectPassword }, errors);
	}

	static IEnumerator<IYieldStatement> Login(IPlayernameController names, List<PlayernameErrors?> errors, string name, string password)
	{
		var login = names.LinkToPlayerName(name, password);
		yield return login;
		errors.Add(login.Error);
	}

	[Fact]
	public void RoutinesRunAFrameAStepAndRefuseASecondStart()
	{
		Player.Reset();
		var scheduler = new UnityScheduler();
		var log = new List<string>();
		IEnumerator<IYieldStatement> routine = Steps(log, "r", 2);

		ICoroutine running = scheduler.StartCoroutine(routine);
		Assert.Throws<SchedulerException>(() => scheduler.StartCoroutine(routine));
		// Starting runs the first step at once, giving "r0". Restarting the same enumerator
		// throws. The zero-step routine logs "s end" at start, and the next two frames give "r1"
		// and "r end".
		scheduler.StartCoroutine(Steps(log, "s", 0));
		Frames(2);

		Assert.Equal(new[] { "r0", "s end", "r1", "r end" }, log);
		Assert.False(running.IsRunning);
	}

	[Fact]
	public void AStoppedRoutineHaltsAndMayStartAgain()
	{
		Player.Reset();
		var scheduler = new UnityScheduler();
		var log = new List<string>();
		IEnumerator<IYieldStatement> routine = Steps(log, "r", 3);

		// Stopped after its first step, the routine does nothing over two frames. Started again,
		// it resumes from where it stopped and at once logs "r1".
		scheduler.StartCoroutine(routine).Stop();
		Frames(2);
		Assert.Equal(new[] { "r0" }, log);

		scheduler.StartCoroutine(routine);
		Assert.Equal(new[] { "r0", "r1" }, log);
	}

	[Fact]
	public void ARoutineWaitsForANestedRoutineAndForATask()
	{
		Player.Reset();
		var scheduler = new UnityScheduler();
		var log = new List<string>();
		// The nested routine is started inside the outer step, so "inner0" follows "outer start"
		// at once. The outer routine resumes only after "inner end".
		scheduler.StartCoroutine(WaitFor(log, () => scheduler.StartCoroutine(Steps(log, "inner", 2))));
		Frames(5);
		Assert.Equal(new[] { "outer start", "inner0", "inner1", "inner end", "outer end" }, log);

		log.Clear();
		var task = new CoroutineTask<string>();
		scheduler.StartCoroutine(WaitFor(log, () => task));
		Frames(3);
		// An unfinished task holds the outer routine across frames; Finish releases it in a
		// following frame.
		Assert.Equal(new[] { "outer start" }, log);
		task.Finish("late");
		Frames(3);
		Assert.Equal(new[] { "outer start", "outer end" }, log);
	}

	static IEnumerator<IYieldStatement> TwoFrames(CoroutineTask<int, string> task)
	{
		yield return null;
		yield return null;
		// Finishes the task only on the third resume, with result 2 and a null second value.
		task.Finish(2, null);
	}

	[Fact]
	public void ATaskRunsItsBodyOnStartAndHoldsWhilePaused()
	{
		Player.Reset();
		var task = new CoroutineTask<int, string>(TwoFrames);
		// Start runs the task's body on the given scheduler.
		task.Start(new UnityScheduler());
		task.Pause();
		Frames(4);
		Assert.False(task.IsDone);
		// Paused for four frames, the task stays running and unfinished.
		Assert.True(task.Running);

		task.Unpause();
		Frames(3);
		Assert.True(task.IsDone);
		// After unpausing, the two remaining frames end the body: the task is done with result 2
		// and no longer running.
		Assert.Equal(2, task.Result);
		Assert.False(task.Running);
	}
}
