/*
 * Shows a lobby button for the grand prix web view only when that content is enabled and a grand
 * prix info record has been received. The label follows the record's status. Pressing the button
 * opens a web view at a URL built from the user's game server ID.
 */
using UnityEngine;

using WRUpdateHttp;

public class LobbyWebViewButton : MonoBehaviour
{
	public UILabel m_WebViewLabel;
	public GameObject m_thisObj;

	void Awake()
	{
		setGrandprixState();
	}		
	
	/// <summary>
	/// Returns true only when both the content switch is on and HTTP_Recv holds a
	/// HTTP_GrandPrixInfo.
	/// </summary>
	bool isActiveContentsGrandPrix()
	{
		if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.GrandPrix) == false)
		{
			return false;
		}
		
		HTTP_GrandPrixInfo grandPrixInfo = HTTP_Recv.instance.GetRecvData("HTTP_GrandPrixInfo") as HTTP_GrandPrixInfo;
		
		if (grandPrixInfo == null)
		{
			return false;
		}
		
		return true;		
	}
	
	void setGrandprixState()
	{
		if (isActiveContentsGrandPrix() == false)
		{
			NGUITools.SetActive(m_thisObj,false);
			return;
		}
		
		HTTP_GrandPrixInfo grandPrixInfo = HTTP_Recv.instance.GetRecvData("HTTP_GrandPrixInfo") as HTTP_GrandPrixInfo;

		// The button is hidden first and shown only for the three listed status codes; any other
		// status leaves it hidden.
		NGUITools.SetActive(m_thisObj,false);
		
		if (grandPrixInfo != null)
		{
			if(grandPrixInfo.status == "001")
			{
				NGUITools.SetActive(m_thisObj,true);
				string str;
				str = Localization.instance.Get("GrandPrixIng");
				m_WebViewLabel.text = str;
			}
			else if( grandPrixInfo.status == "002")
			{
				NGUITools.SetActive(m_thisObj,true);
				string str;
				str = Localization.instance.Get("GrandPrixResult");
				m_WebViewLabel.text = str;
			}
			else if( grandPrixInfo.status == "003")
			{
				NGUITools.SetActive(m_thisObj,true);
				string str;
				str = Localization.instance.Get("GrandPrixEnd");
				m_WebViewLabel.text = str;
			}
			
		}
	}

	
	void OnWebView()
	{
		// The prefab is loaded from Resources each time the button is pressed, so every press adds
		// a new web view object.
		GameObject webviewObj   = Instantiate(Resources.Load("UI/Prefabs/WebView")) as GameObject;
		int iLevel = CRSystem.instance.GetUserLevelByClass(Player.instance.userCarClassType);
		NoticeUrl noticeUrl   = webviewObj.GetComponent<NoticeUrl>();
		string url = Generic_HTTP.GrandPrixInfoWebView(SocialPlatformDataBase.instance.userData.gameServerUserID);
              noticeUrl.Show(url, true);
	}
	
	/// <summary>
	/// Passing true runs the full status check again instead of simply showing the button.
	/// </summary>
	public void SetActive(bool  active)
	{
		if (active == false)
			NGUITools.SetActive(m_thisObj,false);
		
		else
			setGrandprixState();

	}
}
