/*
 * A mailbox tab page. When initialized it creates the gift list from a prefab and links it both
 * ways with the page and the "all OK" button. It refills the list on each activation and clears
 * its rows on deactivation, and it also shows or hides a loading object.
 */
using UnityEngine;

public class LobbyMailBoxAndInvite_MailBoxPage : NNTabDialogPage
{
	public GameObject mailBoxScrollList_Obj;

	public MailBoxScrollList mailBoxList;

	public UIButton allOkButton;

	public GameObject Loading;

	public override void OnInitialize()
	{
		base.OnInitialize();
		// The list is created once, at a fixed local position under this page.
		GameObject gameObject = Object.Instantiate(mailBoxScrollList_Obj) as GameObject;
		gameObject.transform.parent = base.transform;
		gameObject.transform.localPosition = new Vector3(-282f, 136f, -30f);
		this.mailBoxList = gameObject.GetComponentInChildren<MailBoxScrollList>();
		this.mailBoxList.allOkButton = this.allOkButton;
		this.mailBoxList.mailBoxPage = this;
		// The button's message goes to the list's object, not to this page.
		this.allOkButton.GetComponent<UIButtonMessage>().target = this.mailBoxList.gameObject;
	}

	public override void OnActive()
	{
		// The page title is set before base.OnActive runs.
		LobbyTopBarContents.instance.pageName = Localization.instance.Get("Recive");
		base.OnActive();
		this.SetVisibleLoading(false);
		this.mailBoxList.Init();
	}

	public override void OnDeactive()
	{
		base.OnDeactive();
		this.mailBoxList.RemoveMailBoxUnitList();
	}

	public void SetVisibleLoading(bool flag)
	{
		NGUITools.SetActive(this.Loading, flag);
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("SetVisibleLoading : " + flag);
		}
	}
}
