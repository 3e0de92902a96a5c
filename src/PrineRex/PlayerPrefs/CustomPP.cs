/*
 * Abstract base for typed PlayerPrefs wrappers. It holds the key and default, and each subclass
 * maps Value to storage.
 */
namespace PrineRex.PlayerPrefs
{
	public abstract class CustomPP<T>
	{
		public readonly string Key;
		public readonly T DefaultValue;

		protected CustomPP(string key, T defaultValue = default(T))
		{
			Key = key;
			DefaultValue = defaultValue;
		}
		
		public abstract T Value { get; set; }

		/// <summary>
		/// Lets a wrapper stand in directly for its value, reading storage on each use. A null
		/// wrapper throws NullReferenceException here.
		/// </summary>
		public static implicit operator T(CustomPP<T> pref)
		{
			return pref.Value;
		}
	}
}
