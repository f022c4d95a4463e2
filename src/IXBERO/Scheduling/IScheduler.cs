/*
 * Starts an enumerator of yield statements and returns a handle to it.
 */
namespace IXBERO.Scheduling
{
	using System.Collections.Generic;
	
	public interface IScheduler
	{
		ICoroutine StartCoroutine(IEnumerator<IYieldStatement> routine);
	}
}
