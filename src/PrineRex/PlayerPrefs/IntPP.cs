/*
 * Int preference stored through PlayerPrefs GetInt and SetInt, returning DefaultValue while Key
 * has no stored value.
 */
namespace PrineRex.PlayerPrefs
{
	public class IntPP : CustomPP<int>
	{
		public IntPP(string key, int defaultValue= 0)
			: base(key, defaultValue)
		{
			
		}
		
		public override int Value
		{
			get { return UnityEngine.PlayerPrefs.GetInt(Key, DefaultValue); }
			set { UnityEngine.PlayerPrefs.SetInt(Key, value); }
		}
	}
}
