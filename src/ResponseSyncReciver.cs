using System.Collections;
using UnityEngine;

/// <summary>
/// Lets a coroutine wait for an answer that comes through a ResponseHandle.Handle: pass
/// responseHandle to the request, run WaitForRecive as a coroutine, then read result. An answer
/// that comes before the wait starts is kept, so the wait then ends at once. The receiver's object
/// outlives scene loads, as a request may be answered after one; DestroyInstance removes it.
/// </summary>
public class ResponseSyncReciver : MonoBehaviour
{
	protected ResponseHandle.Handle m_ResponseHandle = null;
	protected ResponseResult m_Result = null;
	protected bool m_IsRecive = false;

	public static ResponseSyncReciver MakeInstance()
	{
		ResponseSyncReciver reciver = NNUtil.MakeGameObject<ResponseSyncReciver>(typeof(ResponseSyncReciver).Name, true);
		reciver.m_ResponseHandle = reciver.OnRecive;
		return reciver;
	}

	public void DestroyInstance()
	{
		Destroy(gameObject);
	}

	public ResponseHandle.Handle responseHandle
	{
		get { return m_ResponseHandle; }
	}

	public ResponseResult result
	{
		get { return m_Result; }
	}

	public IEnumerator WaitForRecive()
	{
		while (m_IsRecive == false)
		{
			yield return null;
		}
	}

	protected void OnRecive(ResponseResult result)
	{
		m_Result = result;
		m_IsRecive = true;
	}
}
