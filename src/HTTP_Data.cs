using System;

/**
 * @file    HTTP_Data.cs
 * @class   HTTP_Data
 * @date    2016.01.04
 * @brief   서버로부터 받는 데이터의 기본 틀.
 */
public class HTTP_Data
{
	/// <summary>
	/// Every accessor below reads this field without a null check, so a subclass's Parse has to
	/// assign it before calling any of them.
	/// </summary>
	protected JSONObject jsonData;

	public HTTP_Data()
	{
	}

	/**
	 * @brief		JSON 오브젝트 형의 string 값을 추출한다.
	 * @param[in]	key		추출할 이름
	 */
	protected string _getStringData(string key)
	{
		return jsonData.GetString(key);
	}
	
	/**
	 * @brief		JSON 오브젝트 형의 int 값을 추출한다.
	 * @param[in]	key		추출할 이름
	 */
	protected int _getIntegerData(string key)
	{
		// The JSON integer is cast down to int, so a value outside the int range wraps instead of
		// raising an error.
		return jsonData.GetInt(key);
	}

	/**
	 * @brief		JSON 오브젝트 형의 bool 값을 추출한다.
	 * @param[in]	key		추출할 이름
	 */
	protected bool _getBoolData(string key)
	{
		return jsonData.GetBoolean(key);
	}

	/**
	 * @brief		JSON 오브젝트 형의 long 값을 추출한다.
	 * @param[in]	key		추출할 이름
	 */
	protected long _getLongData(string key)
	{
		return jsonData.GetLong(key);
	}

	/**
	 * @brief		JSON 오브젝트 형의 float 값을 추출한다.
	 * @param[in]	key		추출할 이름
	 */
	protected float _getFloatData(string key)
	{
		// The stored double is narrowed to float, which keeps only about seven significant digits.
		return (float)jsonData.GetDouble(key);
	}

	#region For ObjectArray And JSONObject

	/**
	 * @brief		JSON 오브젝트 형의 객체 데이터를 추출한다.
	 * @param[in]	key		추출할 이름
	 */
	protected JSONObject _getObjectData(string key)
	{
		return jsonData.GetJSONObject(key);
	}

	/**
	 * @brief		JSON 오브젝트 형의 객체 배열을 추출한다.
	 * @param[in]	key		추출할 이름
	 */
	protected JSONObject[] _getObjectArrayData(string key)
	{
		return jsonData.GetJSONArray(key);
	}

	#endregion For ObjectArray And JSONObject

	#region For PacketArrayData

	/**
	 * @brief		Int 배열 형의 정수 데이터를 추출한다.
	 * @param[in]	key		추출할 이름
	 */
	protected int[] _getIntArrayData(string key)
	{
		return jsonData.GetIntArray(key);
	}

	/**
	 * @brief		Long 배열 형의 정수 데이터를 추출한다.
	 * @param[in]	key		추출할 이름
	 */
	protected long[] _getLongArrayData(string key)
	{
		return jsonData.GetLongArray(key);
	}

	/**
	 * @brief		Bool 배열 형의 정수 데이터를 추출한다.
	 * @param[in]	key		추출할 이름
	 */
	protected bool[] _getBooleanArrayData(string key)
	{
		return jsonData.GetBooleanArray(key);
	}	

	/**
	 * @brief		Double 배열 형의 정수 데이터를 추출한다.
	 * @param[in]	key		추출할 이름
	 */
	protected double[] _getDoubleArrayData(string key)
	{
		return jsonData.GetDoubleArray(key);
	}

	#endregion For PacketArrayData

	/**
	 * @brief		JSON 오브젝트 형을 파싱한다.
	 * @param[in]	reader		파싱할 JSONObject.
	 */
	public virtual bool Parse(JSONObject reader)
	{
		return true;
	}

	/// <summary>
	/// Takes a reply handed over by NetDispatcher; parses it as Parse does.
	/// </summary>
	public virtual bool OnJsonData(JSONObject reader)
	{
		return Parse(reader);
	}
}
