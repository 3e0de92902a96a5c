/*
 * Builder for one analytics event: a name, typed parameters, and the IDs of services that should
 * skip it. Each method returns the same instance, so calls can be chained.
 */
using System.Collections.Generic;
using Object = UnityEngine.Object;

namespace PrineRex.Analytics
{
	public class AnalyticsEvent
	{
		public readonly string eventName;
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>(10);
		public readonly List<string> excludedServices = new List<string>();

		public AnalyticsEvent(string eventName)
		{
			this.eventName = eventName;
		}

		public AnalyticsEvent Parameter(string name, bool value)
		{
			// Dictionary.Add throws ArgumentException on a repeated name, so each parameter name
			// can be added only once per event. This also applies to the user properties that
			// UnityAnalyticsService appends.
			parameters.Add(name, value);
			return this;
		}

		public AnalyticsEvent Parameter(string name, int value)
		{
			parameters.Add(name, value);
			return this;
		}

		public AnalyticsEvent Parameter(string name, float value)
		{
			parameters.Add(name, value);
			return this;
		}

		public AnalyticsEvent Parameter(string name, string value)
		{
			parameters.Add(name, value);
			return this;
		}

		/// <summary>
		/// Only records the service ID; whatever dispatches the event to each service must check
		/// excludedServices.
		/// </summary>
		public AnalyticsEvent DontLogTo(string serviceID)
		{
			excludedServices.Add(serviceID);
			return this;
		}

		public static AnalyticsEvent Create(string eventName)
		{
			return new AnalyticsEvent(eventName);
		}
	}
}
