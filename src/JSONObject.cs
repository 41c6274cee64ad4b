/*
 * Reads typed values by key from a LitJson JsonData tree, turning absent keys, JSON nulls and
 * values of the wrong kind into defaults instead of errors. Every getter goes through _Find, which
 * only looks inside an object, and then through one of the _To converters. The array getters run
 * the same converter on each element, and nested objects and arrays come back wrapped by the
 * private constructor.
 */
using System.Globalization;
using LitJson;

/// <summary>
/// Reader over one JSON object (or any JSON value) in the manner of org.json, built on LitJson.
/// A missing key, or a null value, gives the type's default: 0, false, "" for text, null for an
/// object or an array.
/// </summary>
public class JSONObject
{
	private JsonData m_Data;

	public JSONObject(string jsonText)
	{
		m_Data = JsonMapper.ToObject(jsonText);
	}

	private JSONObject(JsonData data)
	{
		m_Data = data;
	}

	/// <summary>
	/// Returns null unless m_Data is an object holding key, so on a wrapper around an array or a
	/// number every getter gives its default.
	/// </summary>
	private JsonData _Find(string key)
	{
		if (m_Data == null || m_Data.IsObject == false || m_Data.ContainsKey(key) == false)
		{
			return null;
		}
		return m_Data[key];
	}

	private static string _ToString(JsonData value)
	{
		if (value == null)
		{
			return string.Empty;
		}
		if (value.IsString)
		{
			return (string)value;
		}
		if (value.IsObject || value.IsArray)
		{
			return value.ToJson();
		}
		return value.ToString();
	}

	/// <summary>
	/// Number kinds are checked first and a boolean counts as 1 or 0. A string is parsed with the
	/// invariant culture, so "1.5" gives 1.5 on any device locale, while unparseable text, objects
	/// and arrays give 0.
	/// </summary>
	private static double _ToDouble(JsonData value)
	{
		if (value == null)
		{
			return 0.0;
		}
		if (value.IsDouble)
		{
			return (double)value;
		}
		if (value.IsLong)
		{
			return (long)value;
		}
		if (value.IsInt)
		{
			return (int)value;
		}
		if (value.IsBoolean)
		{
			return (bool)value ? 1.0 : 0.0;
		}
		double result = 0.0;
		if (value.IsString)
		{
			double.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
		}
		return result;
	}

	/// <summary>
	/// A string is tried as a plain integer first; otherwise the value goes to _ToDouble and is
	/// truncated toward zero, so "2.5" gives 2 and a double 3.9 gives 3.
	/// </summary>
	private static long _ToLong(JsonData value)
	{
		if (value == null)
		{
			return 0;
		}
		if (value.IsLong)
		{
			return (long)value;
		}
		if (value.IsInt)
		{
			return (int)value;
		}
		if (value.IsString)
		{
			long result = 0;
			if (long.TryParse((string)value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
			{
				return result;
			}
		}
		return (long)_ToDouble(value);
	}

	private static bool _ToBoolean(JsonData value)
	{
		if (value == null)
		{
			return false;
		}
		if (value.IsBoolean)
		{
			return (bool)value;
		}
		// Case is ignored, so "TRUE" is true, but "1" and "yes" are false; numbers are true when
		// non-zero, so 0.5 gives true.
		if (value.IsString)
		{
			return string.Compare((string)value, "true", true, CultureInfo.InvariantCulture) == 0;
		}
		return _ToDouble(value) != 0.0;
	}

	/// <summary>
	/// The raw value under key, or null when the key is absent or null.
	/// </summary>
	public object Get(string key)
	{
		JsonData value = _Find(key);
		if (value == null)
		{
			return null;
		}
		if (value.IsObject || value.IsArray)
		{
			return new JSONObject(value);
		}
		if (value.IsString)
		{
			return (string)value;
		}
		if (value.IsBoolean)
		{
			return (bool)value;
		}
		if (value.IsDouble)
		{
			return (double)value;
		}
		// Int and long values both reach this line, so both leave as a boxed long and must be
		// unboxed as long.
		return _ToLong(value);
	}

	public string GetString(string key)
	{
		return _ToString(_Find(key));
	}

	public int GetInt(string key)
	{
		return (int)_ToLong(_Find(key));
	}

	public long GetLong(string key)
	{
		return _ToLong(_Find(key));
	}

	public double GetDouble(string key)
	{
		return _ToDouble(_Find(key));
	}

	public float GetFloat(string key)
	{
		return (float)_ToDouble(_Find(key));
	}

	public bool GetBoolean(string key)
	{
		return _ToBoolean(_Find(key));
	}

	public JSONObject GetJSONObject(string key)
	{
		JsonData value = _Find(key);
		if (value == null || value.IsObject == false)
		{
			return null;
		}
		return new JSONObject(value);
	}

	/// <summary>
	/// Every element of the array under key, each as a JSONObject; null when there is no array.
	/// </summary>
	public JSONObject[] GetJSONArray(string key)
	{
		JsonData value = _Find(key);
		if (value == null || value.IsArray == false)
		{
			return null;
		}
		JSONObject[] array = new JSONObject[value.Count];
		for (int i = 0; i < array.Length; i++)
		{
			// A non-object element still gets a wrapper, but its getters return defaults because
			// _Find needs an object; its ToString still gives the element's JSON text.
			array[i] = new JSONObject(value[i]);
		}
		return array;
	}

	public int[] GetIntArray(string key)
	{
		JsonData value = _Find(key);
		if (value == null || value.IsArray == false)
		{
			return null;
		}
		int[] array = new int[value.Count];
		for (int i = 0; i < array.Length; i++)
		{
			// Elements convert one by one, so a null or non-numeric element becomes 0 rather than
			// failing the whole array.
			array[i] = (int)_ToLong(value[i]);
		}
		return array;
	}

	public long[] GetLongArray(string key)
	{
		JsonData value = _Find(key);
		if (value == null || value.IsArray == false)
		{
			return null;
		}
		long[] array = new long[value.Count];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = _ToLong(value[i]);
		}
		return array;
	}

	public bool[] GetBooleanArray(string key)
	{
		JsonData value = _Find(key);
		if (value == null || value.IsArray == false)
		{
			return null;
		}
		bool[] array = new bool[value.Count];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = _ToBoolean(value[i]);
		}
		return array;
	}

	public double[] GetDoubleArray(string key)
	{
		JsonData value = _Find(key);
		if (value == null || value.IsArray == false)
		{
			return null;
		}
		double[] array = new double[value.Count];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = _ToDouble(value[i]);
		}
		return array;
	}

	public string[] GetStringArray(string key)
	{
		JsonData value = _Find(key);
		if (value == null || value.IsArray == false)
		{
			return null;
		}
		string[] array = new string[value.Count];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = _ToString(value[i]);
		}
		return array;
	}

	public override string ToString()
	{
		return m_Data == null ? string.Empty : m_Data.ToJson();
	}
}
