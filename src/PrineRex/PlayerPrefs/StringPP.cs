/*
 * String preference kept under Key in PlayerPrefs. With no stored key, Value returns DefaultValue,
 * which is null unless one is given.
 */
using UnityEngine;

namespace PrineRex.PlayerPrefs
{
	public class StringPP : CustomPP<string>
	{
		public StringPP(string key, string defaultValue= null)
			: base(key, defaultValue)
		{
			
		}
		
		public override string Value
		{
			get { return UnityEngine.PlayerPrefs.GetString(Key, DefaultValue); }
			set { UnityEngine.PlayerPrefs.SetString(Key, value); }
		}
	}
}
