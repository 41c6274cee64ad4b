using UnityEngine;

using TelnoTro;

public class DraveLioervicePluginReciver : PluginReciver
{

	// singleton
	protected static DraveLioervicePluginReciver	ms_Instance								= null;
	public static DraveLioervicePluginReciver			instance
	{
		get
		{
			if(ms_Instance == null)
			{
				// Created lazily as a GameObject named "DraveLioervice_PluginReciver"; the native
				// side reaches the methods below through that object name, so renaming it breaks
				// the callbacks.
				ms_Instance							= MakeInstance<DraveLioervicePluginReciver>();
			}

			return ms_Instance;
		}
	}

    public static T MakeInstance<T>() where T : DraveLioervicePluginReciver
    {
        return NNUtil.MakeGameObject<T>("DraveLioervice_PluginReciver", true);
    }

	#region PUBLIC_INTERFACE
	/// <summary>
	/// 사용 가능
	/// </summary>
	public virtual void OnOkShowNotice(string arg)
	{
		if(Glocalization.instance.spec.isDebugLog)
			Debug.Log(name + "OnOkShowNotice Click :" + arg);
		ResponseResult a_Result				= new ResponseResult();
        a_Result.InitSuccess(null); // no data
		if(a_Result == null)
		{
			if(Glocalization.instance.spec.isDebugLog)
				Debug.Log("OnOkShowNotice() ResponseResult is null");
		}
		else
		{
			if(Glocalization.instance.spec.isDebugLog)
				Debug.Log("OnOkShowNotice() ResponseResult is not null");
		}
		DraveLioervice.instance.ShowNotice_Response(a_Result);
	}
	
	/// <summary>
	/// Native callback when the web view closes; it reports success with no data, whatever arg
	/// holds.
	/// </summary>
	public virtual void OnCloseWebview(string arg)
	{
		if(Glocalization.instance.spec.isDebugLog)
			Debug.Log(name + "OnOkWebview Click :" + arg);
		ResponseResult a_Result				= new ResponseResult();
        a_Result.InitSuccess(null);
		
		DraveLioervice.instance.Webview_Response(a_Result);
	}

	#endregion PUBLIC_INTERFACE
}
