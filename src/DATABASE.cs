/*
 * Base for server data rows; it turns decoded JSON values into int and string using the invariant
 * culture, and a long outside the int range throws OverflowException.
 */
using System;
using System.Globalization;

/// <summary>
/// サーバーから受け取ったデータ行の基底。JSONの値(long/double/string/bool)を変換する
/// </summary>
public class DATABASE
{
	protected int toInt(object value)
	{
		return Convert.ToInt32(value, CultureInfo.InvariantCulture);
	}

	protected string toString(object value)
	{
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
