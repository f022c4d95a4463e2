/*
 * Obsolete task contracts; the generic form adds a Value to the base stop, status and yield
 * members.
 */
namespace LanvoRix
{
	using System;
	
	[System.Obsolete]
	public interface ICoroutineTask
	{
		void Stop();
		bool Running{get;}
		bool IsDone{get;}

		void CheckForException();

		object YieldUntilDone();
	}
	
	[System.Obsolete]
	public interface ICoroutineTask<T> : ICoroutineTask
	{
		T Value{get;}
	}
}
