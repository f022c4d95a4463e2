using UnityEngine;

namespace IXBERO.Core
{
	/// <summary>
	/// A state of the FiniteStateMachine in its parents. The state's GameObject stays active; entering
	/// and leaving open and close the View beside it.
	/// </summary>
	public class State : MonoBehaviour
	{
		protected FiniteStateMachine _fsm;
		protected bool _isInState;

		private View _view;

		public View View
		{
			get
			{
				if (_view == null)
				{
					_view = GetComponent<View>();
				}
				return _view;
			}
		}

		protected virtual void Awake()
		{
			_fsm = GetComponentInParent<FiniteStateMachine>();
		}

		protected virtual void Update()
		{
			if (_isInState)
			{
				OnUpdate();
			}
		}

		/// <summary>
		/// Called once, before the first Enter.
		/// </summary>
		public virtual void Init()
		{
		}

		public virtual void Enter(State oldState, bool openView)
		{
			_isInState = true;
			if (openView && View != null)
			{
				View.Open();
			}
			Enter(oldState);
		}

		public virtual void Enter(State oldState)
		{
		}

		public virtual void Leave(State newState, bool closeView)
		{
			Leave(newState);
			if (closeView && View != null)
			{
				View.Close();
			}
			_isInState = false;
		}

		public virtual void Leave(State newState)
		{
		}

		protected virtual void OnUpdate()
		{
		}
	}
}
