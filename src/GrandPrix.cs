/*
 * Shows the grand prix title and opens the grand prix info. Init puts up a loading indicator, asks
 * the server for grand prix info with a receive callback and hides this object. OnGrandPrixInfo
 * opens a web view on a URL built from the player's game server ID. The complete and fail handlers
 * both take the loading indicator down.
 */
using UnityEngine;

public class GrandPrix : MonoBehaviour {

	public UILabel titleLabel;
	public UILabel statusLabel;

	void Start()
	{
		string title = Localization.instance.Get("GrandPrixTitle");
		titleLabel.text = title;
	}
	
	public void Init()
	{		
		Loading.Create("InitGrandPrix");
		Generic_HTTP.GrandPrixInfo(gameObject, HTTP_Recv.instance.WaitForGrandPrixInfo);
		
		NGUITools.SetActive(gameObject, false);	
	}
	
	public void Visible( bool flag )
	{
		if( flag == true ) {
			Init();
		}
		
		// Whether or not Init ran, the object ends up inactive.
		NGUITools.SetActive(gameObject, false);
	}
	
	void OnGrandPrixInfo()	
	{
		GameObject obj = (GameObject)Instantiate( Resources.Load("UI/Prefabs/WebView") );	
	
		int encryptionLevel = System.Convert.ToInt32(Player.instance.open);
		NoticeUrl webView = obj.GetComponent<NoticeUrl>();
		string url = Generic_HTTP.GrandPrixInfoWebView(SocialPlatformDataBase.instance.userData.gameServerUserID);  
		
		webView.Show(url, true);
	}

	private void CompleteGrandPrixInfoServer()
	{
		if( Glocalization.instance.spec.isDebugLog ) {			
			Debug.Log("[GrandPrix::CompleteGrandPrixInfoServer]");
		}		
		Loading.ReleaseObject();

		HTTP_GrandPrixInfo grandPrixInfo = (HTTP_GrandPrixInfo)HTTP_Recv.instance.GetRecvData("HTTP_GrandPrixInfo");			
		if( grandPrixInfo != null ) {
		}
	}

	private void FailGrandPrixInfoServer()
	{
		if( Glocalization.instance.spec.isDebugLog ) {			
			Debug.Log("[GrandPrix::FailGrandPrixInfoServer]");
		}	
		
		Loading.ReleaseObject();
	}
}
