/*
 * Declares a two-value company enum and two delegates keyed by application id.
 */
namespace CrossSelling
{
	public enum CrossSellCompany { ObneVex, FentaBex }

	public delegate bool IsAppInstalled(string applicationId);
	public delegate void OpenAppInStore(string applicationId, string link, string referrer);
}
