/*
 * A lazily built singleton forwards banner, notice, web view, security and achievement calls to a
 * platform plugin sender, and routes asynchronous plugin results back to the caller. ShowNotice
 * and Webview store the caller's handle. A later response first passes a hack check, then reaches
 * that handle through DispatchResponse. When the check finds something, a popup is shown instead,
 * and its OK answer reboots the application. Only one handle is kept, so a newer request replaces
 * the older request's callback.
 */
using UnityEngine;

using ResponseHandle;

public class DraveLioervice
{
	public enum eCurrnetRequestCommand
	{
		Command_ShowNotice,
		Command_Webview,
		command_SecurityInit,
		MaxCount
	}
	
	/// <summary>
	/// Not cleared after dispatch, so a second response for the same request reaches the same
	/// handle; ShowBanner and HideBanner set it to null, so later responses are dropped.
	/// </summary>
	protected Handle									m_CurrentRequestHandle									= null;			// 저장하고 있다가 결과를 받았을때 호출해준다.
	protected Handle									m_PopupResponseHandle									= null;

	protected IDraveLioervicePluginSender				m_PluginSender											= null;

	/// <summary>
	/// Starts at MaxCount, meaning no notice or web view request has been made yet.
	/// </summary>
	protected DraveLioervice.eCurrnetRequestCommand	m_eCurrentRequestCommand								= eCurrnetRequestCommand.MaxCount;

	public DraveLioervice()
	{
		if(Glocalization.instance.spec.isDebugLog)
			Debug.Log("DraveLioervice in lss");
		
		// Callback for the hack-detection popup built in CheckHack.
		m_PopupResponseHandle = new Handle(PopupResponseHandle);
	}

	// singleton
	protected static DraveLioervice				ms_Instance												= null;
	
	public static DraveLioervice	instance
	{
		get
		{
			if(ms_Instance == null)
			{
				if(Glocalization.instance.spec.isDebugLog)
					Debug.Log("call DraveLioervice");
				
				ms_Instance = new DraveLioervice();
				// StartUp runs here, after construction, so a subclass override of
				// _CreatePluginSender takes effect; an instance made with new alone has no sender,
				// and its public calls do nothing.
				ms_Instance.StartUp();
			}

			if(Glocalization.instance.spec.isDebugLog)
				Debug.Log("ms_Instance init");
			return ms_Instance;
		}
	}

	/// <summary>
	/// 초기 설정
	/// </summary>
	protected virtual void StartUp()
	{
		m_PluginSender = _CreatePluginSender();
		if (m_PluginSender != null)
			m_PluginSender.StartUp();
	}

	protected virtual IDraveLioervicePluginSender _CreatePluginSender()
	{
		IDraveLioervicePluginSender a_PluginSender	= null;
		a_PluginSender					= new DraveLioervicePluginSender_Android();
		return a_PluginSender;
	}

	/// <summary>
	/// Current request command.
	/// </summary>
	/// <value>The current request command.</value>
	public DraveLioervice.eCurrnetRequestCommand currentRequestCommand
	{
		get { return m_eCurrentRequestCommand; }
		set { m_eCurrentRequestCommand = value; }
	}
	
	#region public interface
	public virtual void ShowBanner()
	{
		m_CurrentRequestHandle				= null;
		if(m_PluginSender != null) m_PluginSender.ShowBanner();
	}

	public virtual void HideBanner()
	{
		m_CurrentRequestHandle				= null;
		if(m_PluginSender != null) m_PluginSender.HideBanner();
	}

	public virtual void ShowExitPopup()
	{
		if(m_PluginSender != null) m_PluginSender.ShowExitPopup();
	}
	
	public virtual void ShowNotice(Handle handle)
	{
		currentRequestCommand				= eCurrnetRequestCommand.Command_ShowNotice;
		m_CurrentRequestHandle				= handle;
		if(m_PluginSender != null) m_PluginSender.ShowNotice();
	}
	
	public virtual void Webview(Handle handle, bool isFullScreen)
	{
		currentRequestCommand				= eCurrnetRequestCommand.Command_Webview;
		m_CurrentRequestHandle				= handle;
		
		if(m_PluginSender != null) m_PluginSender.Webview(isFullScreen);
	}
	
	public virtual void SetUserid(string userid)
	{
		if(m_PluginSender != null) m_PluginSender.SetUserId(userid);
	}

    public virtual string SecurityInit(string token)
    {
        if (m_PluginSender != null)
            return m_PluginSender.SecurityInit(token);

        // Without a sender, callers get an empty string instead of a plugin reply.
        return string.Empty;
    }

    public virtual void SendSecurityResult()
    {
        if (m_PluginSender != null) m_PluginSender.SendSecurityResult();
    }

    public virtual void ShowAchievement(string achievementCode)
    {
        if (m_PluginSender != null) m_PluginSender.ShowAchievement(achievementCode);
    }
	#endregion

	/// <summary>
	/// 결과 처리
	/// </summary>
	/// <remarks>
	/// 에디터에서는 작동 하지 않음
	/// </remarks>
	public virtual void ShowNotice_Response(ResponseResult result)
	{
		// When a hack is detected, the result is dropped and the stored handle is not invoked.
		if(CheckHack())
			return;
		
		if(Glocalization.instance.spec.isDebugLog)
			Debug.Log("ShowNotice_Response gg result ="+result);
		if(result == null && Glocalization.instance.spec.isDebugLog)
			Debug.Log("ShowNotice_Response() result is null");
		DispatchResponse(result);
	}

	public virtual void Webview_Response(ResponseResult result)
	{
		if(CheckHack())
			return;
		
		DispatchResponse(result);
	}
	#region private interface
	protected void DispatchResponse(ResponseResult result)
	{
		// For example, after ShowBanner cleared the handle, a late notice result is simply
		// discarded.
		if(m_CurrentRequestHandle == null)
		{
			if(Glocalization.instance.spec.isDebugLog)
				Debug.Log("DispatchResponse result is null");
			return;
		}

		if(Glocalization.instance.spec.isDebugLog)
			Debug.Log("DispatchResponse result is not null");

		m_CurrentRequestHandle.Invoke(result);

		result = null;
	}

	protected bool CheckHack()
	{
		if(Glocalization.instance.spec.isDebugLog)
			Debug.Log("OSPlatform.instance.CheckHack() = "+OSPlatform.instance.CheckHack());
		// A non-empty string from CheckHack means detection; it is read again and passed as the
		// popup's last argument.
		if (OSPlatform.instance.CheckHack() != string.Empty)
		{
			string handleName = OSPlatform.instance.CheckHack();
			Loading.ReleaseObject();
			PopUp.CreateByHandle(PopUp.eStyle.Done, m_PopupResponseHandle, "OK", string.Empty, "FindHack", handleName);
			return true;
		}
		return false;
	}

	private void PopupResponseHandle(ResponseResult result)
	{
		var data = result.GetResultData<PopupResultData>();
		// Only an OK message reboots; any other answer leaves the app running.
		if(data.message == "OK"){
			OSPlatform.instance.RebootApplication();
		}
	}


	#endregion
}
