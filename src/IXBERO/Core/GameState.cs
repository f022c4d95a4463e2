using System;
using System.Collections.Generic;

namespace IXBERO.Core
{
	/// <summary>
	/// Values of the game by key. ValueChanged(key, oldValue, newValue) is raised when SetValue changes a
	/// value.
	/// </summary>
	public class GameState : SingletonMonobehaviour<GameState>
	{
		private Dictionary<string, object> _values = new Dictionary<string, object>();

		public event Action<string, object, object> ValueChanged;

		public void SetValue(string key, object value)
		{
			object oldValue;
			_values.TryGetValue(key, out oldValue);
			if (_values.ContainsKey(key) && object.Equals(oldValue, value))
			{
				return;
			}
			_values[key] = value;
			if (ValueChanged != null)
			{
				ValueChanged(key, oldValue, value);
			}
		}

		/// <summary>
		/// The stored value, or defaultValue when the key is absent or holds another type.
		/// </summary>
		public T GetValue<T>(string key, T defaultValue)
		{
			object value;
			if (_values.TryGetValue(key, out value) && value is T)
			{
				return (T)value;
			}
			return defaultValue;
		}
	}
}
