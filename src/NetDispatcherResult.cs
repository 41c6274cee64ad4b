/*
 * Holds the outcome of one dispatch. The receive data stays null until a good reply is parsed, so
 * a missing value reads as a network error with code "Network Error". GetReciveData returns the
 * data cast to the caller's type, or the default when it is absent or of another type.
 */
using UnityEngine;
using NetRecive;

public class NetDispatcherResult
{
	protected NetReciveData	m_ReciveData	= null;

	public NetDispatcherResult()
	{
	}

	public bool isNetError
	{
		get{ return (m_ReciveData == null) && (true); }
	}

	public bool isSuccess
	{
		// Needs both a parsed reply and its success field.
		get{ return (m_ReciveData != null) && (m_ReciveData.isSuccess); }
	}

	public string errorCode
	{
		get{ return (m_ReciveData == null) ? ("Network Error") : (m_ReciveData.errorCode); }
	}

	public NetReciveData reciveData
	{
		get{ return m_ReciveData; }
		set{ m_ReciveData = value; }
	}

	public T GetReciveData<T>()
	{
		System.Object reciveData = m_ReciveData;
		if(reciveData == null)
		{
			return default(T);
		}

		if(reciveData is T)
		{
			return (T)reciveData;
		}

		return default(T);
	}
}
