/*
 * Platform-native services: screen density and form factor, web and app-store links, local
 * notifications, currency formatting, device info, spinner and plus-one button, analytics and
 * conversion reporting, banner repositioning and popups.
 */
namespace LanvoRix
{
	public interface INativeBindings
	{
		float Density { get; }
		DeviceFormFactor DeviceFormFactor { get; }
		
		void RateThisApp(string appId, string title, string body);
		bool CanOpenWebpage(string url);
		bool IsAppInstalled(string app);
		void OpenWebpage(string url);
		/// <summary>
		/// sound defaults to true, so callers may leave it out.
		/// </summary>
		void ScheduleLocalNotification(int seconds, string description, string action, bool cancelable, bool sound = true);
		void CancelLocalNotifications();
		string FormatCurrency(decimal amount, string currencySymbol);
		string[] GetPreferredLanguages();

		string CountryCode { get; }
		string DeviceUUID { get; }
		string Referrer { get; }
		string DeviceOSVersion { get; }

		void ShowSpinner();
		void HideSpinner();

		void ShowPlusOneButton(string appId);
		/// <summary>
		/// This overload takes an int anchor plus x and y values.
		/// </summary>
		void ShowPlusOneButton(string appId, int anchor, int x, int y);
		void HidePlusOneButton();

		void AdWordsReportConversion(string conversionId, string label, string value, bool isRepeatable);
		void OpenAppInStore(string appId, string appUrl, string referrer);

		void GoogleAnalyticsInitialize(string trackingId);
		void GoogleAnalyticsSendEvent(string category, string action, string label, long value);
		void GoogleAnalyticsSendView(string screen);
		void GoogleAnalyticsSendPurchase(string orderId, string productId, string name, string category, double euroPrice);
		bool RepositionAdmobBanner(int bottomMargin);
		void ShowPopup(string title, string message);
		/// <summary>
		/// This overload adds button text to the popup.
		/// </summary>
		void ShowPopup(string title, string message, string button);
	}
}
