/*
 * Sends server queries through a lazily created singleton that is kept across scene loads.
 * DispatchSync and DispatchSyncNoTimeout store the query, result and encryption flag in shared
 * fields and run DispatchFunc. DispatchFunc starts _DispatchSync and checks each frame for a reply
 * or a timeout, while Update times the wait. _DispatchSync sends a POST request and parses a good
 * reply into the query's receive data; after a network error it shows a retry popup and sends
 * again. DispatchAsync follows the same path and then passes the result to a callback.
 * isCanSendPacket stays false while a dispatch runs.
 */
using UnityEngine;
using System.Collections;
using NetQuery;
using NetRecive;

public class NetDispatcher : MonoBehaviour
{

	public enum eHTTPMethodType
	{
		GET,
		POST,

		MaxCount,
	};

	public delegate void ResultHandle(NetDispatcherResult result);
	protected static NetDispatcher ms_Instance = null;

	/// <summary>
	/// Set by _DispatchSync on a good reply; DispatchFunc ends when it sees it.
	/// </summary>
	private bool			isRecivePacket = false;
	/// <summary>
	/// True while a request awaits its reply; Update only counts time during this window.
	/// </summary>
	private bool 			isStandbyPacket = false;
	private bool 			isTimeOut = false;
	private float 			flowTime = 0.0f;
	private NetQueryData	curQueryData = null;
	private NetDispatcherResult	curResult = null;
	private bool			curIsCrypto = false;
	/// <summary>
	/// Consecutive timeouts; reset to zero whenever any reply, good or failed, arrives.
	/// </summary>
	public int 				reCount = 0;
	/// <summary>
	/// False from the start of DispatchFunc until a good reply is received.
	/// </summary>
	public bool				isCanSendPacket = true;
	
	/// <summary>
	/// Cleared by DispatchSyncNoTimeout so that Update never times the wait.
	/// </summary>
	private bool isUseTimeOut = true;


	public static NetDispatcher instance
	{
		get 
		{
			if(ms_Instance == null) 
			{
				var netDispatcherObject = new GameObject("NetDispatcher");
				DontDestroyOnLoad (netDispatcherObject);
				ms_Instance = netDispatcherObject.AddComponent<NetDispatcher>();
			}
			return ms_Instance;
		}
	}

	void Update()
	{
		if(isStandbyPacket && isUseTimeOut)
		{
			flowTime += Time.deltaTime;
			// After 7 seconds without a reply, the attempt is marked timed out, counted in
			// reCount, and timing stops.
			if(flowTime > 7.0f)
			{
				reCount++;
				isTimeOut = true;
				isStandbyPacket = false;
			}
		}
	}

	IEnumerator DispatchFunc ()
	{
		bool init = true;
		isCanSendPacket = false;

		while(true)
		{
						
			if (init){
				// Started by name so it can be stopped by name on timeout; each start also resets
				// the timer.
				StartCoroutine("_DispatchSync");
				flowTime = 0;
				isTimeOut = false;
				isStandbyPacket = true;
				init = false;
			}
	
			yield return null;

			if(isTimeOut)
			{
				StopCoroutine("_DispatchSync");
				// Example: the first three timeouts retry silently. The fourth (reCount 4) shows
				// the retry popup, and because only a reply resets reCount, every later timeout
				// shows it too.
				if(reCount < 4)
				{
					init = true;
					continue;
				}
				Loading.ReleaseObject();
				ResponseSyncReciver	popupSendMessageReciver = ResponseSyncReciver.MakeInstance();
				PopUp.CreateByHandle(PopUp.eStyle.Ok, popupSendMessageReciver.responseHandle, string.Empty,  string.Empty, "RetryNetworkError");
				// Waits for the popup answer, then always retries.
				yield return StartCoroutine(popupSendMessageReciver.WaitForRecive());
				popupSendMessageReciver.DestroyInstance();
				init = true;
				continue;
			}

			// A failed HTTP reply does not set this flag; _DispatchSync handles the error itself
			// and sends again.
			if(isRecivePacket)
			{
				isCanSendPacket = true;
				break;
			}
		}
	}

	public IEnumerator DispatchSync(NetQuery.NetQueryData queryData, NetDispatcherResult result, bool isCrypto = true)
	{
		curQueryData = queryData;
		curResult = result;
		curIsCrypto = isCrypto;
		isRecivePacket = false;
		// The timeout choice is per dispatch and must be set before DispatchFunc starts timing.
		isUseTimeOut = true;

		yield return StartCoroutine(DispatchFunc());
	}

	public IEnumerator DispatchSyncNoTimeout(NetQuery.NetQueryData queryData, NetDispatcherResult result, bool isCrypto)
	{
		curQueryData = queryData;
		curResult = result;
		curIsCrypto = isCrypto;
		isRecivePacket = false;
		isUseTimeOut = false;

		yield return StartCoroutine(DispatchFunc());
	}

	
	public IEnumerator _DispatchSync()
	{
		while(true)
		{
			WWW	www = _MakeWWW(curQueryData, curIsCrypto, false);
			// The query is recorded as blocking before the wait and as succeeded once any reply,
			// even an error, arrives.
			CRSystem.instance.blockingQueryString = curQueryData.ToString();
			yield return www;
			// Any reply stops the timeout clock and clears the retry count.
			isStandbyPacket = false;
			reCount = 0;
			CRSystem.instance.successQueryString = curQueryData.ToString();
			if(www.error == null)
			{
				isRecivePacket = true;
				_WWWSuccessProcess(www, curQueryData, curResult);
			}
			else
			{
				// Once the error popup is answered, the same query is sent again.
				yield return StartCoroutine(_WWWErrorProcess(www, curQueryData));
				continue;
			}
			break;
		}
	}

	public void DispatchAsync(NetQuery.NetQueryData queryData, ResultHandle resultHandle, bool isCrypto)
	{
		StartCoroutine(_DispatchAsync(queryData, resultHandle, isCrypto));
	}

	public IEnumerator _DispatchAsync(NetQuery.NetQueryData queryData, ResultHandle resultHandle, bool isCrypto)
	{
		// A new result object per call, handed to the callback after the dispatch finishes.
		NetDispatcherResult	result = new NetDispatcherResult();
		yield return StartCoroutine(DispatchSync(queryData, result, isCrypto));

		if(resultHandle != null)
			resultHandle(result);
	}

	protected void _WWWSuccessProcess(WWW www, NetQuery.NetQueryData queryData, NetDispatcherResult result)
	{
		string responseString;
		// Replies are decrypted whenever the client is logged in, whatever encryption flag the
		// request used.
		if(HTTP.instance.isLogin)
		{
			Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
			responseString = aes.Decrypt(www.text);
		}
		else
		{
			responseString = www.text;
		}
			
		JSONObject jsonData = new JSONObject(responseString);
		// The query supplies the receive-data object it expects; that object is filled in place
		// and attached to the result.
		NetRecive.NetReciveData reciveData = queryData.reciveData;
		reciveData.OnJsonData(jsonData);
		reciveData.PrintReciveData();

		result.reciveData = reciveData;
	}
	
	protected IEnumerator _WWWErrorProcess(WWW www, NetQuery.NetQueryData queryData)
	{
		// The loop body runs once: it shows the popup, waits for the answer and returns.
		while(true)
		{
			if(Glocalization.instance.spec.isTestLog) 
			{
				Debug.LogWarning("WWW Error: " + queryData.url + "ErrorCode: " + www.error);
			}

			ResponseSyncReciver popupSendMessageReciver = ResponseSyncReciver.MakeInstance();
			Loading.ReleaseObject();
			PopUp.CreateByHandle(PopUp.eStyle.Ok, popupSendMessageReciver.responseHandle, "OK",  string.Empty, "RetryNetworkError");
			yield return StartCoroutine(popupSendMessageReciver.WaitForRecive());
			popupSendMessageReciver.DestroyInstance();
			break;
		}
	}

	protected WWW _MakeWWW(NetQuery.NetQueryData queryData, bool isCrypto, bool isCompulsion)
	{
		WWW		www = null;

		if(queryData.methodType == NetDispatcher.eHTTPMethodType.POST)
		{
			byte[]	postData = null;

			// Passed by ref because the builder may turn encryption off, and the header is then
			// built from the updated flag.
			postData = _BuildPacketStream(queryData.queryString, ref isCrypto);
			string	requestURL = Generic_HTTP.MakeFullURL(queryData.url);
			www = new WWW(requestURL, postData, HTTP.instance.getHeader(isCrypto, isCompulsion));
		}
		else if (queryData.methodType == NetDispatcher.eHTTPMethodType.GET)
		{
			Debug.LogError("eHTTPMethodType.GET 아직 미구현. 바쁜거 끝나고 구현예정.");
		}

		return www;
	}

	protected byte[] _BuildPacketStream(string queryString, ref bool isCrypto)
	{
		string cryptoKey = HTTP.instance.cryptoKey;
		string initialVector = HTTP.instance.initialVector;
		byte[] postData = null;

		if(isCrypto)
		{
			// With no key or vector, the body goes out as plain UTF-8 even though encryption was
			// asked for, and isCrypto is cleared so the headers say application/json.
			if(string.IsNullOrEmpty(cryptoKey) || string.IsNullOrEmpty(initialVector))
			{
				isCrypto = false;
				postData = System.Text.Encoding.UTF8.GetBytes(queryString);
			}
			else
			{
				
				Aes aes = new Aes(cryptoKey, initialVector);
				string data = aes.Encrypt(queryString);
				postData = System.Text.Encoding.UTF8.GetBytes(data);
			}
		}
		else
		{
			postData = System.Text.Encoding.UTF8.GetBytes(queryString);
		}

		return postData;
	}
}
