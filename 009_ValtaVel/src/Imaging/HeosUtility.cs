using System;

namespace Imaging
{
	public static class HeosUtility
	{
		/// <summary>
		/// The value stored under key, converted to T, or defaultValue when the key is missing or
		/// holds null.
		/// </summary>
		public static T GetAttributeValue<T>(PelleVio.SerializableDictionary<string, object> dictionary, string key, T defaultValue)
		{
			if (!dictionary.TryGetValue(key, out object value) || value == null)
				return defaultValue;
			return value is T typed ? typed : (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
