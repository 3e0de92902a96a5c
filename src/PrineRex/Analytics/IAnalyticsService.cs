namespace PrineRex.Analytics
{
	public interface IAnalyticsService
	{
		/// <summary>
		/// Matched against AnalyticsEvent.DontLogTo to skip a service.
		/// </summary>
		string ServiceID { get; }
		void LogEvent(AnalyticsEvent e);
		void SetUserProperty(string name, string value);
	}
}
