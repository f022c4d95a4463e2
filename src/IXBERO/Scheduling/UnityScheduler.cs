using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace IXBERO.Scheduling
{
	/// <summary>
	/// The scheduler that makes all this other easy stuff work.
	/// </summary>
	public class UnityScheduler : IScheduler
	{
		private MonoBehaviour _executor;
		private string _executorName;
		/// <summary>
		/// Holds each routine from start until it finishes or is stopped; a routine already in here
		/// is refused a second start.
		/// </summary>
		private HashSet<IEnumerator> _runningRoutines = new HashSet<IEnumerator>();

		[System.Obsolete("Use default constructor.")]
		public UnityScheduler(MonoBehaviour runner)
		{
			// The name gets a random suffix from 1000 to 9998, so one scheduler finds its own
			// executor object by name and seldom finds another's.
			_executorName = string.Format("__ScheduleExecutor{0}", Random.Range(1000,9999));
			_executor = runner;
		}
		public UnityScheduler()
		{
			_executorName = string.Format("__ScheduleExecutor{0}", Random.Range(1000,9999));
			CreateScheduleExecutor();
		}


		public ICoroutine StartCoroutine(IEnumerator<IYieldStatement> routine)
		{
			if(_executor == null)
			{
				CreateScheduleExecutor();
			}

			if(_executor != null)
			{
				// Uniqueness is by reference, so the same enumerator instance is refused but a
				// fresh call to the same iterator method is allowed.
				if(_runningRoutines.Contains(routine))
				{
					throw new SchedulerException(string.Format("You are calling StartRoutine on a routine '{0}' that was already started.",routine));	
				}
				_runningRoutines.Add(routine);

				return new CoroutineWapper(routine,this);
			} 
			else
			{
				Debug.LogError(string.Format("The schedule executor backing this scheduler is null! Can't start {0}",routine));
				return null;
			}


		}

		#region helpers
		/// <summary>
		/// Recreates the executor if Unity destroyed it, so coroutines started earlier on the lost
		/// object may not have finished.
		/// </summary>
		private MonoBehaviour Executor
		{
			get
			{
				// shouldn't happen
				if(_executor == null)
				{
					Debug.LogError(string.Format("{0} is going to create a second GameObject to run coroutines! (Is the app quitting?) Any coroutines running before this may not have been completed! I hope you never see this error! :(",this));
					CreateScheduleExecutor();
				}
				return _executor;
			}
		}
		
		private bool IsSupportedYieldable(object yieldable)
		{
			// Null waits one frame; WWW and YieldInstruction are the only other values Unity's
			// coroutine runner is known to wait on here.
			return yieldable == null || yieldable is WWW || yieldable is YieldInstruction;
		}
		
		private void CreateScheduleExecutor()
		{
			if(_executor == null)
			{
				// check if it exists, then create it. Should only be used as a fallback, or by the default constructed instance.
				GameObject executor = GameObject.Find(_executorName);
				
				if(executor == null)
				{
					executor = new GameObject();
					executor.name = _executorName;
					// Keeps the executor alive across scene loads so running routines aren't cut
					// off.
					GameObject.DontDestroyOnLoad(executor); 
				}
				
				// Reuses a component already on an object found by name instead of adding a second
				// one.
				_executor = executor.GetComponent<MonoBehaviour>();
				
				if(_executor == null)	
				{
					_executor = executor.AddComponent<ScheduleExecutor>();
				}
			}
		}
		
		/// <summary>
		/// Runs the coroutines; the engine adds only classes derived from MonoBehaviour, never the
		/// base class itself.
		/// </summary>
		private class ScheduleExecutor : MonoBehaviour
		{
		}
		
		private void StopCoroutine(IEnumerator routine)
		{
			_runningRoutines.Remove(routine);
		}


		#endregion


		private class CoroutineWapper : ICoroutine, IYieldStatement
		{
			private Coroutine _coroutine;
			private bool _isRunning = false;
			private IEnumerator _innerRoutine;
			
			private UnityScheduler _scheduler;
			private MonoBehaviour _executor;
			
			public CoroutineWapper(IEnumerator routine,UnityScheduler scheduler)
			{
				_scheduler = scheduler;
				_executor = _scheduler.Executor;
				_innerRoutine = routine;
				
				// don't start if we don't have an executor
				if(_executor != null)
				{
					_isRunning = true;
					_coroutine = _executor.StartCoroutine(Routine(routine));
				}

			}

			public void Stop()
			{
				if(_isRunning)
				{
					if(_executor != null)
					{
						_executor.StopCoroutine(_coroutine);
						// Frees the routine so it can be started again after an explicit stop.
						_scheduler.StopCoroutine(_innerRoutine);
						_isRunning = false;
					}
				}	
			}

			public bool IsRunning
			{
				get
				{
					return _isRunning && _executor != null;
				}
			}

			public object UnityYieldable()
			{
				return _coroutine;
			}
			public object UnityYieldable(MonoBehaviour runner)
			{
				return _coroutine;
			}
			public object IXBEROYieldable()
			{
				// unused for unity scheduler
				// don't throw, though!
				
				Debug.LogError(string.Format("Coroutines started using the Unity scheduler should not be mixed with the IXBERO Scheduler. {0}",_innerRoutine));
				return null;
			}
			
			/// <summary>
			/// Drives the inner routine by hand so IXBERO wait statements can be turned into
			/// Unity yieldables one step at a time.
			/// </summary>
			private IEnumerator Routine(IEnumerator routine)
			{
				try
				{
					while(routine.MoveNext())
					{
						object yielded = routine.Current;
					
						if(yielded == null) 
						{
							yield return null;
						}
						else if(yielded is IYieldStatement)
						{
							// Nested wrappers hand back their own Unity Coroutine here, so a routine
							// can wait on another started routine.
							yielded = ((IYieldStatement)yielded).UnityYieldable(_executor);
							if(!_scheduler.IsSupportedYieldable(yielded))
							{
								// Unsupported values only warn and are still yielded, leaving Unity to
								// treat them as it does.
								Debug.LogWarning(string.Format("The coroutine '{0}' yielded '{1}' which is not supported by '{2}'!",_innerRoutine,yielded == null ? "null" : yielded,_scheduler));
							}	
							yield return yielded;
						}
						else
						{
							if(!_scheduler.IsSupportedYieldable(yielded))
							{
								Debug.LogWarning(string.Format("The coroutine '{0}' yielded '{1}' which is not supported by '{2}'!",_innerRoutine,yielded == null ? "null" : yielded,_scheduler));
							}
							yield return yielded;
						}
					}
				}
				finally
				{
					// Runs when the routine ends, normally or by an exception thrown inside it, so
					// it leaves the running set either way.
					_scheduler.StopCoroutine(_innerRoutine);
					_isRunning = false;
				}
			}
		}
	}
}
