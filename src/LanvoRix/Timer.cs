/*
 * Runs callbacks on Unity's frame loop. TimerManager is a single component, created on first use
 * of Instance and kept across scene loads. It holds three lists: timers on Unity game time
 * (Time.time), clock timers on UTC and clock timers on local time. Each Update sorts any list
 * marked dirty by fire time and fires the due timers from the front; repeating timers then move
 * their fire time forward, and one-shot timers cancel themselves. Changing a fire time marks its
 * list dirty through Instance, and cancelling removes the timer from its list and drops its
 * action, so a cancelled timer is not invoked again.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace LanvoRix
{

/// <summary>
/// Represents a timer.
/// </summary>
public abstract class Timer
{
	/// <summary>
	/// Set to null by Cancel; the fire loops check for null before invoking it.
	/// </summary>
	protected Action _action;
	protected bool _cancelled;
	
	// Constructors ////////////////////////////////////////////////////////////
	
	public Timer (Action action)
	{
		_action = action;
		_cancelled = false;
	}
	
	// Properties //////////////////////////////////////////////////////////////
	
	public Action Action { get { return _action; } }
	public bool IsCancelled { get { return _cancelled; } }
	
	// Methods /////////////////////////////////////////////////////////////////
	
	/// <summary>
	/// Cancels the timer such that it never fires.
	/// </summary>
	public virtual void Cancel ()
	{
		_cancelled = true;
		_action = null;
	}
}

/// <summary>
/// Singleton class managing the timer instances.
/// </summary>
public class TimerManager : MonoBehaviour
{
	/// <summary>
	/// Counts in Time.time seconds; the one-shot constructor leaves the interval at zero.
	/// </summary>
	private class GameTimer : Timer, IComparable<GameTimer>
	{
		private float _fireTime;
		private float _interval;
		private bool _repeating;
		
		public GameTimer (float fireTime, float interval, Action action) : base (action)
		{
			_fireTime = fireTime;
			_interval = interval;
			_repeating = true;
		}
		
		public GameTimer (float fireTime, Action action) : base (action)
		{
			_fireTime = fireTime;
			_repeating = false;
		}
		
		public float FireTime
		{
			get { return _fireTime; }
			set
			{
				_fireTime = value;
				// Goes through Instance, so the list is resorted on the next Update.
				Instance._gameTimersDirty = true;
			}
		}
		
		public float Interval
		{
			get { return _interval; }
			set { _interval = value; }
		}
		
		public bool Repeating { get { return _repeating; } }
		
		/// <summary>
		/// Orders by ascending fire time, so List.Sort puts the next due timer at index 0.
		/// </summary>
		public int CompareTo(GameTimer other)
		{
			if (_fireTime < other._fireTime)
				return -1;
			
			if (_fireTime > other._fireTime)
				return 1;
			
			return 0;
		}
		
		public override void Cancel ()
		{
			// Only the first call removes the timer from the list; when no manager exists, only
			// the base state is cleared.
			if (!_cancelled && _instance != null)
			{
				_instance._gameTimers.Remove(this);
			}
			
			base.Cancel ();
		}
	}
	
	private class ClockTimer : Timer, IComparable<ClockTimer>
	{
		private DateTime _fireTime;
		private TimeSpan _interval;
		private bool _repeating;
		
		public ClockTimer (DateTime fireTime, TimeSpan interval, Action action) : base (action)
		{
			_fireTime = fireTime;
			_interval = interval;
			_repeating = true;
		}
		
		public ClockTimer (DateTime fireTime, Action action) : base (action)
		{
			_fireTime = fireTime;
			_repeating = false;
		}
		
		public DateTime FireTime
		{
			get { return _fireTime; }
			set
			{
				_fireTime = value;
				// Unspecified kinds are filed in the local list, as AddClockTimerToSchedule does.
				switch (_fireTime.Kind)
				{
					case DateTimeKind.Utc:
						Instance._utcClockTimersDirty = true;
						break;
					
					case DateTimeKind.Unspecified:
					case DateTimeKind.Local:
						Instance._localClockTimersDirty = true;
						break;
				}
			}
		}
		
		public TimeSpan Interval
		{
			get { return _interval; }
			set { _interval = value; }
		}
		
		public bool Repeating { get { return _repeating; } }
		
		/// <summary>
		/// DateTime.CompareTo compares ticks and ignores Kind; each list is filled by kind, so its
		/// entries share one clock.
		/// </summary>
		public int CompareTo(ClockTimer other)
		{
			return _fireTime.CompareTo(other._fireTime);
		}
		
		public override void Cancel ()
		{
			if (!_cancelled && _instance != null)
			{
				// Picks the list by the same Kind rule as AddClockTimerToSchedule, with
				// Unspecified going to the local list.
				switch (_fireTime.Kind)
				{
					case DateTimeKind.Utc:
						_instance._utcClockTimers.Remove(this);
						break;
					
					case DateTimeKind.Unspecified:
					case DateTimeKind.Local:
						_instance._localClockTimers.Remove(this);
						break;
				}
			}
			
			base.Cancel ();
		}
	}
	
	/// <summary>
	/// Set once the manager exists; Instance never builds a second one, so after the first is
	/// destroyed Instance returns null.
	/// </summary>
	private static bool _instanceCreated = false;
	/// <summary>
	/// Creates the lists; Unity runs Awake while Instance adds the component, so the lists exist
	/// before the first Create call.
	/// </summary>
	protected virtual void Awake ()
	{
		_gameTimers = new List<GameTimer>();
		_gameTimersDirty = false;
		_utcClockTimers = new List<ClockTimer>();
		_localClockTimers = new List<ClockTimer>();
		_utcClockTimersDirty = false;
		_localClockTimersDirty = false;
	}
	
	protected virtual void Update()
	{
		FireGameTimers(ref _gameTimersDirty, _gameTimers);
		// Each list is checked against its own clock, which is read once per frame and passed to
		// the loop.
		FireClockTimers(ref _utcClockTimersDirty, _utcClockTimers, DateTime.UtcNow);
		FireClockTimers(ref _localClockTimersDirty, _localClockTimers, DateTime.Now);
	}
	
	protected virtual void OnDestroy()
	{
		// Clearing the instance first makes each timer's Cancel skip its list removal;
		// CancelTimers then clears the lists.
		if (object.ReferenceEquals(_instance, this))
		{
			_instance = null;
		}
		
		CancelTimers(_gameTimers);
		CancelTimers(_utcClockTimers);
		CancelTimers(_localClockTimers);
	}
	
	private List<GameTimer> _gameTimers;
	private bool            _gameTimersDirty;
	private List<ClockTimer> _utcClockTimers;
	private List<ClockTimer> _localClockTimers;
	private bool             _utcClockTimersDirty;
	private bool             _localClockTimersDirty;
	
	private static TimerManager _instance = null;
	
	public static TimerManager Instance
	{
		get
		{
			if (object.ReferenceEquals(_instance, null) && !_instanceCreated)
			{
				var gameObject = new GameObject(typeof (TimerManager).Name, typeof (TimerManager));

				DontDestroyOnLoad(gameObject);

				_instance = gameObject.GetComponent<TimerManager>();
				_instanceCreated = true;
			}
			
			return _instance;
		}
	}
	
	/// <summary>
	/// The first fire comes one interval from now: with Time.time 10 and interval 5 it fires at 15,
	/// 20 and 25.
	/// </summary>
	public Timer CreateGameTimer(float interval, Action action)
	{
		return CreateGameTimer(interval, interval, action);
	}
	
	/// <summary>
	/// fireNow is not read; this overload always starts with zero delay, so the timer first fires
	/// on the next Update.
	/// </summary>
	[Obsolete ("Use CreateGameTimer(float delay, float interval, Action action) with delay 0.0f")]
	public Timer CreateGameTimer(float interval, bool fireNow, Action action)
	{
		return CreateGameTimer(0.0f, interval, action);
	}
	
	public Timer CreateGameTimer(float delay, float interval, Action action)
	{
		// First fire at Time.time + delay, then every interval: with Time.time 10, delay 2 and
		// interval 5 it fires at 12, 17 and 22.
		GameTimer result = new GameTimer(Time.time + delay, interval, action);
		
		_gameTimers.Add(result);
		_gameTimersDirty = true;
		
		return result;
	}
	
	public Timer CreateOnceGameTimer(float delay, Action action)
	{
		GameTimer result = new GameTimer(Time.time + delay, action);

		_gameTimers.Add(result);
		_gameTimersDirty = true;
		
		return result;
	}
	
	public Timer CreateClockTimer(DateTimeKind kind, TimeSpan interval, Action action)
	{
		return CreateClockTimer(kind, TimeSpan.Zero, interval, action);
	}
	
	public Timer CreateClockTimer(DateTimeKind kind, TimeSpan offset, TimeSpan interval, Action action)
	{
		// Unspecified is treated as Local; any other kind value returns null and creates no timer.
		if (kind == DateTimeKind.Unspecified)
			kind = DateTimeKind.Local;
		
		DateTime now;
		switch (kind)
		{
			case DateTimeKind.Utc:
				now = DateTime.UtcNow;
				break;
			
			case DateTimeKind.Local:
				now = DateTime.Now;
				break;
			
			default:
				return null;
		}
		
		// Starts from midnight today plus offset, then steps forward by interval until it is not
		// in the past. A zero or negative interval can't step forward, so the time stays as it is.
		DateTime time = now.Date.Add(offset);
		
		// Example: with local time 14:30, offset 9 hours and interval 4 hours, 09:00 steps to
		// 13:00 and then 17:00, the first fire. now.Date keeps the Kind of now, so the timer goes
		// into the list for that clock.
		while (interval > TimeSpan.Zero && time.CompareTo(now) < 0)
			time = time.Add(interval);
		
		return CreateClockTimer(time, interval, action);
	}
	
	public Timer CreateClockTimer(DateTime fireTime, TimeSpan interval, Action action)
	{
		ClockTimer timer = new ClockTimer(fireTime, interval, action);
		AddClockTimerToSchedule(timer);
		
		return timer;
	}
	
	public Timer CreateClockTimer(DateTime fireTime, Action action)
	{
		ClockTimer timer = new ClockTimer(fireTime, action);
		AddClockTimerToSchedule(timer);
		
		return timer;
	}
	
	/// <summary>
	/// An Unspecified time is converted only to choose the list; the timer keeps its Unspecified
	/// FireTime, which the FireTime setter and Cancel also treat as local.
	/// </summary>
	private void AddClockTimerToSchedule(ClockTimer timer)
	{
		DateTime fireTime = timer.FireTime;
		
		if (fireTime.Kind == DateTimeKind.Unspecified)
			fireTime = new DateTime (fireTime.Ticks, DateTimeKind.Local);
		
		switch (fireTime.Kind)
		{
			case DateTimeKind.Utc:
				_utcClockTimers.Add(timer);
				_utcClockTimersDirty = true;
				break;
			
			case DateTimeKind.Local:
				_localClockTimers.Add(timer);
				_localClockTimersDirty = true;
				break;
		}
	}
	
	private void FireGameTimers(ref bool dirty, List<GameTimer> timers)
	{
		if (timers == null)
			return;
		
		if (dirty)
		{
			timers.Sort();
			dirty = false;
		}
		
		// The list is sorted, so the loop stops at the first timer that is not yet due. A timer
		// cancelled here is removed from the list, so the next timer shifts into index i.
		for (int i = 0; i < timers.Count && timers[i].FireTime <= Time.time; )
		{
			GameTimer timer = timers[i];
			
			if (timer.Action != null)
				timer.Action();
			
			if (timer.Repeating)
			{
				// This assignment marks the list dirty, so the timer is resorted on the next
				// Update, not within this loop.
				timer.FireTime += timer.Interval;
				
				// A timer more than one interval behind catches up to now instead of firing once
				// for each missed interval: interval 1, fire time 10 and Time.time 12.5 give 11
				// and then 12.5.
				if (timer.FireTime < Time.time)
					timer.FireTime = Time.time;
			}
			else
				timer.Cancel();
			
			// Advances only when the current timer is still at i; if its own cancel or its action
			// removed it, the next timer has moved into i.
			if (i < timers.Count && timers[i] == timer)
				i++;
		}
	}
	
	private void FireClockTimers(ref bool dirty, List<ClockTimer> timers, DateTime now)
	{
		if (timers == null)
			return;
		
		if (dirty)
		{
			timers.Sort();
			dirty = false;
		}
		
		for (int i = 0; i < timers.Count && timers[i].FireTime.CompareTo(now) <= 0; )
		{
			ClockTimer timer = timers[i];
			
			if (timer.Action != null)
				timer.Action();
			
			if (timer.Repeating)
			{
				// Skips every missed interval so the timer fires at most once per frame. A zero
				// or negative interval steps once, so such a timer fires every frame.
				do
				{
					// Example: fire time 10:00, interval 15 minutes and now 10:40 step through
					// 10:15 and 10:30 to 10:45, the next fire.
					timer.FireTime = timer.FireTime.Add(timer.Interval);
				}
				while (timer.Interval > TimeSpan.Zero && timer.FireTime.CompareTo (now) <= 0);
			}
			else
				timer.Cancel();
			
			if (i < timers.Count && timers[i] == timer)
				i++;
		}
	}
	
	private void CancelTimers<T>(List<T> timers) where T : Timer
	{
		if (timers == null)
			return;
		
		// Iterates over a copy because Cancel can remove from this same list, which would break a
		// foreach over it.
		List<Timer> copy = new List<Timer>(timers.Count);
		
		foreach (var timer in timers)
			copy.Add(timer);
		
		foreach (var timer in copy)
			timer.Cancel();
		
		// Empties the list even where Cancel skipped the removal.
		timers.Clear();
	}
}

}
