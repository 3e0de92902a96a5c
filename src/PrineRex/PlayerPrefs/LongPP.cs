/*
 * Long preference kept as a decimal string in PlayerPrefs, because PlayerPrefs offers no 64-bit
 * integer type.
 */
using System;
using UnityEngine;

namespace PrineRex.PlayerPrefs
{
	public class LongPP : CustomPP<Int64>
	{
		public LongPP(string key, Int64 defaultValue= 0L)
			: base(key, defaultValue)
		{
			
		}
		
		public override long Value
		{
			// Convert.ToInt64 throws a FormatException if the stored string is not a valid number.
			get { return Convert.ToInt64(UnityEngine.PlayerPrefs.GetString(Key, DefaultValue.ToString())); }
			set { UnityEngine.PlayerPrefs.SetString(Key, value.ToString()); }
		}
	}
}
