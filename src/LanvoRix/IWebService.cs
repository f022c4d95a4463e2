/*
 * Exposes the current user's numeric id and string key.
 */
namespace LanvoRix
{
	public interface IWebService
	{
		long UserId { get; }
		string UserKey { get; }
	}
}
