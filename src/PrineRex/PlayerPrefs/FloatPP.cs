/*
 * Float preference read and written through PlayerPrefs GetFloat and SetFloat under Key, returning
 * DefaultValue while the key is absent.
 */
namespace PrineRex.PlayerPrefs
{
	public class FloatPP : CustomPP<float>
	{
		public FloatPP(string key, float defaultValue= 0.0f)
			: base(key, defaultValue)
		{
			
		}
		
		public override float Value
		{
			get { return UnityEngine.PlayerPrefs.GetFloat(Key, DefaultValue); }
			set { UnityEngine.PlayerPrefs.SetFloat(Key, value); }
		}
	}
}
