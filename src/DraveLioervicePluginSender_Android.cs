/*
 * Each method calls the same-named method on a Java object fetched from the main activity under
 * the name draveLioervice. StartUp must run first: the calls make no null check, so using the
 * sender before StartUp throws on the unset object.
 */
using UnityEngine;

public class DraveLioervicePluginSender_Android : IDraveLioervicePluginSender
{
	protected UnityEngine.AndroidJavaObject					m_JavaObject							= null;

	#region PUBLIC_INTERFACE

	public DraveLioervicePluginSender_Android():base()
	{
	}

	public virtual void StartUp()
	{
		m_JavaObject										= JavaPluginMainActivity.instance.GetStaticObject("draveLioervice");
	}
	
	public virtual void ShowBanner()
	{
		m_JavaObject.Call("ShowBanner");
	}

	public virtual void HideBanner()
	{
		m_JavaObject.Call("HideBanner");
	}

	public virtual void ShowExitPopup()
	{
		m_JavaObject.Call("ShowExitPopup");
	}
	
	/// <summary>
	/// 안드로이드에서는 환경설정에 기본 URL을 넣어주면 공지사항을 볼수 있다.
	/// </summary>
	public virtual void ShowNotice()
	{
		if(Glocalization.instance.spec.isDebugLog)
			Debug.Log("call ShowNotice 2= ");
		m_JavaObject.Call("ShowNotice");
	}
	
	public virtual void Webview(bool isFullScreen)
	{
		if(Glocalization.instance.spec.isDebugLog)
			Debug.Log("call Plugins Webview ");
		// The flag is passed through as the Java method's only argument.
		m_JavaObject.Call("Webview", isFullScreen);
	}
	
	public virtual void SetUserId(string userid)
	{
		m_JavaObject.Call("SetUserId", userid);
	}
	
	/// <summary>
	/// 보안 프로그램 access 실행
	/// </summary>
	public virtual string SecurityInit(string token)
	{
        UnityEngine.Debug.Log("unity SecurityInit call");
        // Returns the Java method's string reply unchanged; DraveLioervice.SecurityInit hands it
        // back to its caller.
        return m_JavaObject.Call<string>("SecurityInit", token);
	}

    /// <summary>
    /// 보안 프로그램 에러 코드 취득
    /// </summary>
    public virtual void SendSecurityResult()
    {
        UnityEngine.Debug.Log("unity SendSecurityResult call");
        m_JavaObject.Call("SendSecurityResult");
    }
    
    /// <summary>
	/// 업적 보이기
    /// </summary>
    public virtual void ShowAchievement(string userid)
    {
        UnityEngine.Debug.Log("unity ShowAchievement call");
        // The parameter is named userid but carries the achievement code passed from
        // DraveLioervice.ShowAchievement.
        m_JavaObject.Call("ShowAchievement", userid);
    }
    #endregion
}
