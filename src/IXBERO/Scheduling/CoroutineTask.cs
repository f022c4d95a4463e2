using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IXBERO.Scheduling
{
	/// <summary>
	/// A task finished with a result and an error. Made with a body, it runs that body once Start is
	/// called and the body finishes it (a body that ends without doing so finishes with the defaults);
	/// made without one, Finish is called by its owner. Yielded from a routine, it waits until done.
	/// </summary>
	public class CoroutineTask<TResult, TError> : ICoroutineTask<TResult, TError>
	{
		private Func<CoroutineTask<TResult, TError>, IEnumerator<IYieldStatement>> _body;
		private ICoroutine _coroutine;
		private bool _paused;
		private bool _done;
		private TResult _result;
		private TError _error;

		public CoroutineTask()
		{
		}

		public CoroutineTask(Func<CoroutineTask<TResult, TError>, IEnumerator<IYieldStatement>> body)
		{
			_body = body;
		}

		public TResult Result { get { return _result; } }
		public TError Error { get { return _error; } }
		public bool IsDone { get { return _done; } }
		public bool Running { get { return _coroutine != null && _coroutine.IsRunning && !_done; } }

		public void Finish(TResult result, TError error)
		{
			if (_done)
			{
				return;
			}
			_result = result;
			_error = error;
			_done = true;
		}

		public void Start(IScheduler scheduler)
		{
			if (_body != null && _coroutine == null && !_done)
			{
				_coroutine = scheduler.StartCoroutine(Run());
			}
		}

		public void Stop()
		{
			if (_coroutine != null)
			{
				_coroutine.Stop();
			}
		}

		public void Pause()
		{
			_paused = true;
		}

		public void Unpause()
		{
			_paused = false;
		}

		private IEnumerator<IYieldStatement> Run()
		{
			IEnumerator<IYieldStatement> body = _body(this);
			while (!_done)
			{
				if (_paused)
				{
					yield return null;
				}
				else if (body.MoveNext())
				{
					yield return body.Current;
				}
				else
				{
					Finish(default(TResult), default(TError));
				}
			}
		}

		private IEnumerator WaitUntilDone()
		{
			while (!_done)
			{
				yield return null;
			}
		}

		/// <summary>
		/// Null when done or without a runner (one frame); else a Coroutine on the runner that ends when
		/// the task is done.
		/// </summary>
		public object UnityYieldable()
		{
			return null;
		}

		public object UnityYieldable(MonoBehaviour runner)
		{
			if (_done || runner == null)
			{
				return null;
			}
			return runner.StartCoroutine(WaitUntilDone());
		}

		public object IXBEROYieldable()
		{
			return this;
		}
	}

	public class CoroutineTask<TError> : CoroutineTask<object, TError>, ICoroutineTask<TError>
	{
		public CoroutineTask()
		{
		}

		public CoroutineTask(Func<CoroutineTask<TError>, IEnumerator<IYieldStatement>> body)
			: base(task => body((CoroutineTask<TError>)task))
		{
		}

		public void Finish(TError error)
		{
			Finish(null, error);
		}
	}
}
