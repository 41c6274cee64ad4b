/*
 * Sets the grand prix title and a status line from the friend event status read at Start. When
 * OnGrandPrixInfo runs, it opens a web view on the address from Generic_HTTP.TurboWebView.
 */
using UnityEngine;

public class GrandPrixEvent : MonoBehaviour {

	public UILabel titleLabel;
	public UILabel statusLabel;

	void Start()
	{
		string status = EventDataBase.instance.eventFriendDataBase.eventStatus;

		titleLabel.text = Localization.instance.Get("GrandPrixTitle");

		GrandPrixState(status);
	}

	void OnGrandPrixInfo()	
	{
		GameObject obj = (GameObject)Instantiate( Resources.Load("UI/Prefabs/WebView") );	

		int encryptionLevel = System.Convert.ToInt32(Player.instance.open);
		NoticeUrl webView = obj.GetComponent<NoticeUrl>();
		string url = Generic_HTTP.TurboWebView();  
		
		webView.Show(url, true);
	}

	void GrandPrixState(string status)
	{
		// The object is activated first and hidden again only when the status is not "001", "002"
		// or "003".
		NGUITools.SetActive(gameObject, true);
		string msg = string.Empty;
		if( status == "001" ) {
			msg = Localization.instance.Get("GrandPrixIng");
			statusLabel.text = msg;
		}
		else if( status == "002" ) {
			msg = Localization.instance.Get("GrandPrixResult");
			statusLabel.text = msg;
		}
		else if( status == "003" ) {
			msg = Localization.instance.Get("GrandPrixEnd");
			statusLabel.text = msg;
		}
		else
			NNUtil.SetActive(gameObject, false);
	}
}
