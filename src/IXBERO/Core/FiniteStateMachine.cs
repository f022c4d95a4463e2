using System.Collections.Generic;
using UnityEngine;

namespace IXBERO.Core
{
	/// <summary>
	/// Switches between the State components on its children (inactive ones included).
	/// </summary>
	public class FiniteStateMachine : MonoBehaviour
	{
		/// <summary>
		/// Set by the scene: entered at the machine's first Update, after every Start has run. Null leaves
		/// the machine without a state until SwitchState is called.
		/// </summary>
		public State startState;

		private State _currentState;
		private bool _started;
		private HashSet<State> _initialized = new HashSet<State>();

		public State CurrentState { get { return _currentState; } }

		protected virtual void Update()
		{
			if (!_started)
			{
				_started = true;
				if (startState != null && _currentState == null)
				{
					SwitchState(startState);
				}
			}
		}

		public T SwitchState<T>() where T : State
		{
			foreach (T state in GetComponentsInChildren<T>(true))
			{
				SwitchState(state);
				return state;
			}
			Debug.LogError(string.Format("{0} has no state {1}", name, typeof(T).Name));
			return null;
		}

		public State SwitchState(State newState)
		{
			if (_initialized.Add(newState))
			{
				newState.Init();
			}
			State oldState = _currentState;
			if (oldState != null)
			{
				oldState.Leave(newState, true);
			}
			_currentState = newState;
			newState.Enter(oldState, true);
			return newState;
		}

		/// <summary>
		/// Leaves the current state and stays without one.
		/// </summary>
		public void Exit()
		{
			State oldState = _currentState;
			_currentState = null;
			if (oldState != null)
			{
				oldState.Leave(null, true);
			}
		}
	}
}
