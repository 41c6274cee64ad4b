/*
 * Base for outgoing queries. A subclass sets the URL, the receive-data object to fill and the HTTP
 * method, then writes its body through a LitJson JsonWriter whose text becomes queryString. The
 * dispatcher reads url, methodType, queryString and reciveData to send the request and parse the
 * reply into that object.
 */
using UnityEngine;
using LitJson;

namespace NetQuery
{
	using NetRecive;
	public class NetQueryData
	{
		protected string	m_URL	= null;
		protected NetReciveData	m_ReciveData	= null;
		/// <summary>
		/// POST is the default, and _MakeWWW builds a request only for POST.
		/// </summary>
		protected NetDispatcher.eHTTPMethodType m_MethodType = NetDispatcher.eHTTPMethodType.POST;

		protected JsonWriter m_JsonWriter = new JsonWriter();

		protected void _Init(string url, NetReciveData reciveData, NetDispatcher.eHTTPMethodType methodType)
		{
			m_URL = url;
			m_ReciveData = reciveData;
			m_MethodType = methodType;
		}

		public NetReciveData reciveData
		{
			get{ return m_ReciveData; }
		}

		public string queryString
		{
			// Returns whatever has been written so far; the dispatcher reads it on every send
			// attempt, including retries.
			get{ return m_JsonWriter.ToString(); }
		}

		public string url
		{
			get{ return m_URL; }
		}

		public void _PrintQueryData()
		{
			// Logs only when the debug-log spec flag is on.
			if(Glocalization.instance.spec.isDebugLog)
				Debug.Log("[QueryData][" + ToString() + "] : " + m_JsonWriter.ToString());
		}

		public NetDispatcher.eHTTPMethodType methodType
		{
			get{ return m_MethodType; }
			set{ m_MethodType = value; }
		}

		protected void Init(string url, NetReciveData reciveData, NetDispatcher.eHTTPMethodType methodType)
		{
			_Init(url, reciveData, methodType);
		}

		public void PrintQueryData()
		{
			_PrintQueryData();
		}

		// The names the queries use for the same setup and body writer.
		protected void SetupParam(string url, NetReciveData reciveData, NetDispatcher.eHTTPMethodType methodType)
		{
			_Init(url, reciveData, methodType);
		}

		protected void BuildInfo(string url, NetReciveData reciveData, NetDispatcher.eHTTPMethodType methodType)
		{
			_Init(url, reciveData, methodType);
		}

		protected void Initialize(string url, NetReciveData reciveData, NetDispatcher.eHTTPMethodType methodType)
		{
			_Init(url, reciveData, methodType);
		}

		protected string targetURL
		{
			get{ return m_URL; }
			set{ m_URL = value; }
		}

		protected NetReciveData recvDataInstance
		{
			get{ return m_ReciveData; }
			set{ m_ReciveData = value; }
		}

		protected JsonWriter json
		{
			get{ return m_JsonWriter; }
		}

		protected JsonWriter jsonWriter
		{
			get{ return m_JsonWriter; }
		}

		protected JsonWriter writer
		{
			get{ return m_JsonWriter; }
		}

		protected JsonWriter SendMessage
		{
			get{ return m_JsonWriter; }
		}
	}
}
