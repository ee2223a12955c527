/*
 * Wraps one decoded JSON object so that lookups of a missing key give null or a default instead of
 * failing: a null dictionary becomes empty, the indexer returns null, and getValue falls back to
 * its default value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

/// <summary>
/// サーバーの応答(JSONオブジェクトひとつ)。無いキーは既定値を返す
/// </summary>
public class DBResult
{
	private IDictionary<string, object> _data;

	public DBResult(IDictionary<string, object> data)
	{
		_data = data ?? new Dictionary<string, object>();
	}

	/// <summary>
	/// キーの値。無ければnull
	/// </summary>
	public object this[string key]
	{
		get
		{
			object value;
			if (_data.TryGetValue(key, out value))
			{
				return value;
			}
			return null;
		}
	}

	public T getValue<T>(string key)
	{
		return getValue<T>(key, default(T));
	}

	/// <summary>
	/// キーの値を型変換して返す(数値はlong/doubleで届くので変換する)。無い時・nullの時はdefaultValue
	/// </summary>
	public T getValue<T>(string key, T defaultValue)
	{
		object value = this[key];
		if (value == null)
		{
			return defaultValue;
		}
		if (value is T)
		{
			return (T)value;
		}
		// Values of another type go through Convert.ChangeType, so a long 3 becomes int 3 and a
		// double 1.5 becomes float 1.5; a value that cannot be converted throws.
		return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// 入れ子のオブジェクト。無い時は空の結果
	/// </summary>
	public DBResult getNestResult(string key)
	{
		// A missing key, or a value that is not an object, gives an empty result, so chained
		// lookups still return defaults.
		return new DBResult(this[key] as IDictionary<string, object>);
	}

	public override string ToString()
	{
		return JsonSerializer.Serialize(_data);
	}
}
