/*
 * Reports the app's id, URL scheme, version string and build number.
 */
namespace LanvoRix
{
	public interface IAppInfo
	{
		string GetApplicationId();
		string GetApplicationUrlScheme();
		string GetApplicationVersion();
		int GetApplicationBuildNumber();
	}
}
