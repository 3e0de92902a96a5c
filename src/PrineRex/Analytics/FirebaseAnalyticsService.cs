/*
 * Sends analytics events and user properties to Firebase Analytics. Each event's parameter
 * dictionary is converted into a Firebase Parameter array, with every value mapped to a type that
 * Firebase accepts.
 */
using Firebase.Analytics;
using UnityEngine;

namespace PrineRex.Analytics
{
	public class FirebaseAnalyticsService : IAnalyticsService
	{
		public void LogEvent(AnalyticsEvent e)
		{
			FirebaseAnalytics.LogEvent(e.eventName, e.GetFirebaseParameters());
		}

		public void SetUserProperty(string name, string value)
		{
			FirebaseAnalytics.SetUserProperty(name, value);
		}

		public string ServiceID => "firebase";
	}
	
	public static class FirebaseAnalyticsExtensions
	{
		public static Parameter[] GetFirebaseParameters(this AnalyticsEvent e)
		{
			// The array is sized to the parameter count and filled in the dictionary's enumeration
			// order.
			var result = new Parameter[e.parameters.Count];
			
			int i = 0;
			foreach (var pair in e.parameters)
			{
				// A bool is sent as its string form, "True" or "False"; an int is widened to long
				// and a float to double.
				if (pair.Value is bool)
					result[i] = new Parameter(pair.Key, pair.Value.ToString());
				else if (pair.Value is string)
					result[i] = new Parameter(pair.Key, (string) pair.Value);
				else if (pair.Value is int)
					result[i] = new Parameter(pair.Key, (long) (int) pair.Value);
				else if (pair.Value is float)
					result[i] = new Parameter(pair.Key, (double) (float) pair.Value);
				else
					Debug.LogErrorFormat("[FirebaseAnalytics] Incorrect type: {0}.", pair.Value.GetType());

				i++;
			}

			return result;
		}
	}
}
