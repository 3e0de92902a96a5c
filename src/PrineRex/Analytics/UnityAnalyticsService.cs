/*
 * Sends events to Unity Analytics and adds every stored user property to each event as a string
 * parameter. The properties live in a UnityUserProperties object held by the JSONSave base under
 * the name UnityAnalytics.Save. SetUserProperty calls Save after each change.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using PrineRex.Utils.Structures;

namespace PrineRex.Analytics
{
	public class UnityAnalyticsService : JSONSave<UnityUserProperties>, IAnalyticsService
	{
		public UnityAnalyticsService() : base("UnityAnalytics.Save") { }

		public void LogEvent(AnalyticsEvent e)
		{
			// Properties are added to the event's own parameter dictionary, so a property whose
			// name matches an existing parameter makes Dictionary.Add throw.
			save.AddAllToEvent(e);
			UnityEngine.Analytics.Analytics.CustomEvent(e.eventName, e.parameters);
		}

		public void SetUserProperty(string name, string value)
		{
			save.SetUserProperty(name, value);
			Save();
		}

		public string ServiceID => SERVICE_ID;
		public const string SERVICE_ID = "unity";
	}

	[System.Serializable]
	public class UnityUserProperties
	{
		[SerializeField]
		private List<UnityUserProperty> properties = new List<UnityUserProperty>();

		public void SetUserProperty(string name, string value)
		{
			// Keeps names unique: an existing name has its value overwritten in place, and a new
			// name is appended to the end.
			var property = properties.FirstOrDefault(p => p.name == name);
			if (property == null)
			{
				properties.Add(new UnityUserProperty(name, value));
			}
			else 
			{
				property.value = value;
			}
		}

		public void AddAllToEvent(AnalyticsEvent e)
		{
			foreach (var property in properties)
			{
				e.Parameter(property.name, property.value);
			}
		}
	}
	
	[System.Serializable]
	public class UnityUserProperty
	{
		public string name;
		public string value;

		public UnityUserProperty(string name, string value)
		{
			this.name = name;
			this.value = value;
		}
	}
}
