/*
 * Boolean kept in Unity PlayerPrefs as an int, 1 for true and 0 for false.
 */
using System;
using UnityEngine;

namespace PrineRex.PlayerPrefs
{
	public class BoolPP : CustomPP<Boolean> 
	{
		public BoolPP(string key, bool defaultValue = false)
			: base(key, defaultValue)
		{
			
		}
		
		public override bool Value
		{
			// Any stored int above zero reads as true; 0 or a negative value reads as false.
			get { return UnityEngine.PlayerPrefs.GetInt(Key, DefaultValue ? 1 : 0) > 0; }
			set { UnityEngine.PlayerPrefs.SetInt(Key, value ? 1 : 0 ); }
		}
	}
}
