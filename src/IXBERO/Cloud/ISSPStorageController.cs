/*
 * Looks up an SSPStorage by string key through a single Get method.
 */
namespace IXBERO.Cloud
{public interface ISSPStorageController
	{
		SSPStorage Get(string key);
	}}
