/*
 * Runs enumerators, optionally under a name, and stops them by name.
 */
namespace LanvoRix.QuanoTro
{
	using System.Collections;

	public interface ICoroutine
	{
		void Run(IEnumerator func);
		void Run(string name, IEnumerator func);
		void Stop(string name);
	}
}
