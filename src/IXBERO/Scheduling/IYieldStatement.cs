namespace IXBERO.Scheduling
{
	using UnityEngine;
	
	public interface IYieldStatement
	{
        /// <summary>
        /// Converts to an object Unity or IXBERO can yield on, with or without a MonoBehaviour
        /// runner.
        /// </summary>
        object UnityYieldable();
		object UnityYieldable(MonoBehaviour runner);
        object IXBEROYieldable();
	}
}
