/*
 * Tells the player which gotcha item a push event gave them and offers a jump to the gift page.
 * Create fills the message from the first entry of the event's push data. Closing by either button
 * clears that data and destroys the popup.
 */
using UnityEngine;
using System.Text;

public class PushEquipmentGotyaPop : PopupBase
{
	public UILabel gotyaItemName = null;

	public static PushEquipmentGotyaPop ms_Instance = null;



	/// <summary>
	/// Any instance already open is left in place; ms_Instance is simply replaced by the new one.
	/// </summary>
	public static PushEquipmentGotyaPop Create( PopupStd.ResultHandle resultHandle )
	{
		GameObject newPopup = MonoBehaviour.Instantiate( Resources.Load("UI/Prefabs/PushEquipmentGotyaPop") ) as GameObject;
		
		GameObject popupRoot = GameObject.FindGameObjectWithTag( "Popup" );
		
		if( popupRoot != null )
		{
			newPopup.transform.parent = popupRoot.transform;
			newPopup.transform.localPosition = new Vector3(0,0,-5);
			newPopup.transform.localRotation = Quaternion.identity;
			newPopup.transform.localScale = Vector3.one;
		}
		
		
		ms_Instance = newPopup.GetComponent< PushEquipmentGotyaPop>();
		
		ms_Instance.m_ResultHandle = resultHandle;		


		ms_Instance.Init();

		
		return ms_Instance;
	}


	public static void ReleaseObject()
	{
		if( ms_Instance == null )
		{
			return;
		}
		
		// The event data is cleared only when an instance exists, and only after Init has read it.
		EventDataBase.instance.eventPushEquipmentGotya.Clear();
		MonoBehaviour.DestroyImmediate( ms_Instance.gameObject );
		ms_Instance = null;
	}


	private void Init()
	{
		StringBuilder keysb = new StringBuilder();
		
		keysb.Append( "gotchaItem_");
		keysb.Append( EventDataBase.instance.eventPushEquipmentGotya.GetGotyaType( 0 ) );

		// The localized name is looked up with the key "gotchaItem_" plus the first entry's type,
		// then inserted into the "get_gotchaItem" text.
		gotyaItemName.text = string.Format( Localization.instance.Get("get_gotchaItem"), Localization.instance.Get(keysb.ToString()) );
		
	}

	public void OnClose()
	{
		SendResult( PopupResult.eResultType.Done, null );		

		ReleaseObject();

	}

	public void OnGiftPage()
	{
		//マップがロバで受信できないので、ギフトに変更
		CRSystem.instance._isShow = false;
		GameEventSystem.instance.RequestChangeLobbyMainTab(CRSystem.eLobbyTabPage.MailboxAndInvitePage);
		// The tab change is requested before the popup sends its result and is destroyed.
		SendResult( PopupResult.eResultType.Done, null );		

		ReleaseObject();
	}
	
	
}
