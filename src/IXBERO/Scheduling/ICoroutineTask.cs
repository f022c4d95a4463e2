/*
 * Two task contracts, with and without a result, that start on an IScheduler and support stop,
 * pause and unpause.
 */
namespace IXBERO.Scheduling
{using System;




	
	public interface ICoroutineTask<TError>: IYieldStatement
	{
		
		TError Error {get; }
		
		void Start(IScheduler scheduler);
		
		void Stop();

		bool Running{get;}

		bool IsDone{get;}

		void Pause();

		void Unpause();
	}
	
	public interface ICoroutineTask<TResult, TError>: IYieldStatement
	{
		TResult Result {get; }
		TError Error {get; }
		
		void Start(IScheduler scheduler);
		
		void Stop();

		bool Running{get;}

		bool IsDone{get;}

		void Pause();

		void Unpause();
	}
}
