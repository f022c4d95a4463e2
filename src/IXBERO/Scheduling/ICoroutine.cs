/*
 * A yieldable running coroutine that can be stopped and asked whether it is running.
 */
namespace IXBERO.Scheduling
{
	
	public interface ICoroutine : IYieldStatement
	{
		 void Stop();
		 bool IsRunning {get;}
	}
}
