/*
 * One row of a friend-invite list shows a friend's nickname and downloaded profile picture, and
 * has an invite button. Init must run first: it stores the friend data that every other method
 * reads, checks the stored invite record to see whether an invite went out recently, starts the
 * picture download and sets the button state. OnInvite asks for confirmation, and the OK handler
 * sends an invite command to the game server. On success it posts the platform invite, updates
 * invite counts and missions, and when the server's invite total is exactly 10 or 30 it runs an
 * extra server request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InviteScrollUnit : MonoBehaviour
{
	public UILabel userIdLabel;

	public UITexture userPicture;

	public UIButton inviteButton;

	/// <summary>
	/// Set by Init. It stays null until then, and only SetEnableInviteButton checks for that.
	/// </summary>
	private SocialPlatformData.SocialPlatformNoneAppFriendData info;

	/// <summary>
	/// The material the picture had at Awake. It is put back whenever no downloaded picture is
	/// shown.
	/// </summary>
	private Material defMaterial;

	/// <summary>
	/// Set after the first failed download, so SetUserPicture retries only once per Init.
	/// </summary>
	private bool requestImgCount;

	/// <summary>
	/// Reads and writes the label text. Init writes the nickname here, so this is not the same
	/// value as user_Id.
	/// </summary>
	public string userId
	{
		get
		{
			return this.userIdLabel.text;
		}
		set
		{
			this.userIdLabel.text = value;
		}
	}

	/// <summary>
	/// The platform userID from the stored data. It needs Init to have run.
	/// </summary>
	public string user_Id
	{
		get
		{
			return this.info.userID;
		}
	}

	private void Awake()
	{
		// Keeps the first material seen, before any downloaded material replaces it.
		if (this.defMaterial == null)
		{
			this.defMaterial = this.userPicture.material;
		}
	}

	public void Init(SocialPlatformData.SocialPlatformNoneAppFriendData _data)
	{
		this.info = _data;
		this.userId = _data.nickName;
		// CheckInviteList must run before SetEnableInviteButton, because it sets
		// isSentInvitMessage, which the button state depends on.
		this.CheckInviteList();
		this.requestImgCount = false;
		// Clearing the retry flag and then stopping by name halts a download still running for
		// earlier data, so it cannot overwrite the new picture.
		base.StopCoroutine("SetUserPicture");
		base.StartCoroutine("SetUserPicture");
		this.SetEnableInviteButton();
	}

	private void CheckInviteList()
	{
		// With no record, or a record whose enable is false, isSentInvitMessage keeps whatever
		// value the friend data already had.
		CRSystem.InviteData inviteData = CRSystem.instance.GetInviteUser(this.info.GetInviteUserKey());
		if (inviteData != null)
		{
			if (!inviteData.enable)
			{
				return;
			}
			int num = this.CheckInviteDate(inviteData.inviteDate);
			if (Glocalization.instance.spec.isDebugLog)
			{
				Debug.Log("Invite Day =" + num);
			}
			// Rows invited fewer than inviteFriendPosibleResendDay days ago are marked as sent,
			// which disables the button in SetEnableInviteButton.
			if (num < Glocalization.instance.spec.inviteFriendPosibleResendDay)
			{
				this.info.isSentInvitMessage = true;
			}
			else
			{
				this.info.isSentInvitMessage = false;
			}
			if (Glocalization.instance.spec.isDebugLog)
			{
				Debug.Log("info.isSentInvitMessage = " + this.info.isSentInvitMessage);
			}
		}
		else if (inviteData == null)
		{
			if (Glocalization.instance.spec.isDebugLog)
			{
				Debug.Log("InviteData Is Null");
			}
		}
	}

	/// <summary>
	/// Returns whole days from the invite time to today's midnight. The time is the text before the
	/// first 'U', 'T', 'C' or '.', parsed and shifted 9 hours forward. For example, an invite at
	/// 10:00 two calendar days ago becomes 19:00, giving 1 day 5 hours, so the result is 1. A time
	/// later than midnight today gives 0 or less.
	/// </summary>
	private int CheckInviteDate(string date)
	{
		System.DateTime today = System.DateTime.Today;
		char[] separator = new char[4]
		{
			'U',
			'T',
			'C',
			'.'
		};
		string[] array = date.Split(separator);
		System.DateTime dt = System.DateTime.ParseExact(array[0], "yyyy-MM-dd HH:mm:ss", null);
		dt = dt.AddHours(9.0);
		System.TimeSpan timeSpan = today - dt;
		return timeSpan.Days;
	}

	private void SetEnableInviteButton()
	{
		// Before Init there is no data, and the button is left as it is.
		if (this.info != null)
		{
			if (this.info.isMessageBlocked || this.info.isSentInvitMessage)
			{
				this.inviteButton.isEnabled = false;
			}
			else
			{
				this.inviteButton.isEnabled = true;
			}
		}
	}

	/// <summary>
	/// Downloads the profile image into a new unlit material. An empty URL, or a second failed
	/// download, falls back to the default material.
	/// </summary>
	private IEnumerator SetUserPicture()
	{
		// A reused row drops the picture it showed before, with its texture.
		NNUtil.ReleasePicture(this.userPicture, this.defMaterial);
		this.userPicture.material = this.defMaterial;
		// The loop runs at most twice: the first error sets requestImgCount and retries, and the
		// second error ends with the default material.
		while (true)
		{
			if (string.IsNullOrEmpty(this.info.profileImageUrl))
			{
				this.userPicture.material = this.defMaterial;
				break;
			}
			WWW www = new WWW(this.info.profileImageUrl);
			yield return www;
			if (www.error == null)
			{
				Material mat = new Material(Shader.Find("Unlit/Transparent Colored (AlphaClip)"));
				mat.mainTexture = www.texture;
				this.userPicture.material = mat;
				break;
			}
			if (this.requestImgCount)
			{
				this.userPicture.material = this.defMaterial;
				break;
			}
			this.requestImgCount = true;
		}
	}

	private void OnInvite()
	{
		// Once InviteFriendCount reaches AvailableInviteCount, only a notice is shown. Otherwise
		// the confirm pop-up names SendInviteOk and InviteCancel as its handlers on this
		// gameObject and passes the nickname as a text argument.
		if (PlayerDataBase.instance.InviteFriendCount >= PlayerDataBase.instance.AvailableInviteCount)
		{
			PopUp.Create(PopUp.eStyle.Done, base.gameObject, string.Empty, string.Empty, "OverInviteTire", new object[0]);
		}
		else
		{
			PopUp.Create(PopUp.eStyle.OkCancel, base.gameObject, "SendInviteOk", "InviteCancel", "InviteMessage", this.info.nickName);
		}
	}

	/// <summary>
	/// Also used by RetryNetworkErrorServer to send the whole invite again.
	/// </summary>
	private void SendInviteOk()
	{
		base.StartCoroutine(this.DoInvite());
	}

	private IEnumerator DoInvite()
	{
		Loading.Create("DoInvite");
		ODInviteCommand invite = OANetCommand.MakeInstance<ODInviteCommand>();
		invite.Init(this.info);
		yield return base.StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(invite));
		ResponseResult result = invite.responseResult;
		// The command and the loading indicator are released before branching, so both outcomes
		// run without them.
		invite.DestroyInstance();
		Loading.ReleaseObject();
		if (result.isSuccess)
		{
			this.InviteRecvCompleteServer();
		}
		else
		{
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, result.errorCode, new object[0]);
		}
	}

	private void InviteCancel()
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("[InviteCancel]");
		}
	}

	/// <summary>
	/// Runs after the server accepts the invite. It marks the friend as invited, sends the platform
	/// invite with a random message, then applies the server's invite result.
	/// </summary>
	private void InviteRecvCompleteServer()
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("[InviteUnit::InviteRecvCompleteServer]");
		}
		string message = ServerNotifyMsgDataBase.instance.GetRandomMessage(ServerNotifyMsgData.eMsgType.InviteFriend);
		Loading.ReleaseObject();
		// The friend is marked and the button disabled before the server data is read, so the row
		// stays disabled even if HTTP_Invite is missing.
		this.info.isSentInvitMessage = true;
		this.SetEnableInviteButton();
		// The random message is a format string, and the player's own nickname is its argument.
		string messageBody = string.Format(message, SocialPlatformDataBase.instance.userData.nickName);
		SocialPlatformData.InviteFriendData inviteData = SocialPlatformFactory.instance.CreateInviteFriendData(messageBody, this.info);
		SocialPlatform.instance.InviteFriend(null, inviteData);
		HTTP_Invite hTTP_Invite = (HTTP_Invite)HTTP_Recv.instance.GetRecvData("HTTP_Invite");
		if (hTTP_Invite != null)
		{
			// The local counter goes up by one, while inviteCount is taken from the server total.
			PlayerDataBase.instance.InviteFriendCount++;
			PlayerDataBase.instance.inviteCount = hTTP_Invite.inviteCnt;
			if (Glocalization.instance.spec.isDebugLog)
			{
				Debug.Log("Invite Count : " + hTTP_Invite.inviteCnt);
			}
			this.CheckEvent(hTTP_Invite.inviteCnt);
			CRSystem.instance.SetMission(hTTP_Invite.missions, false);
			this.inviteButton.isEnabled = false;
			// This record is only used to pass the friend's userId to the log call.
			CRSystem.InviteData inviteData2 = new CRSystem.InviteData();
			inviteData2.userId = this.user_Id;
			inviteData2.enable = false;
			Generic_HTTP_Log.InviteFriend(inviteData2.userId);
		}
		else
		{
			PopUp.Create(PopUp.eStyle.Done, base.gameObject, string.Empty, string.Empty, "InviteFail", new object[0]);
		}
	}

	/// <summary>
	/// Only exact totals trigger an event. For example, 10 fetches the item list and then shows a
	/// reward message, 30 refreshes user info with no completion pop-up, and 11 shows the plain
	/// completion message.
	/// </summary>
	private void CheckEvent(int inviteCnt)
	{
		if (inviteCnt == 10)
		{
			base.StartCoroutine(this.GetItemList());
		}
		else if (inviteCnt == 30)
		{
			base.StartCoroutine(this.WaitForGetUserInfo());
		}
		else
		{
			PopUp.Create(PopUp.eStyle.Done, base.gameObject, string.Empty, string.Empty, "RecvInviteComplete", new object[0]);
		}
	}

	/// <summary>
	/// Fetches the item list from the server. Success applies it through GetItemListCompleteServer,
	/// and failure offers a reboot.
	/// </summary>
	private IEnumerator GetItemList()
	{
		Loading.Create("GetItemList");
		ODGetItemListCommand getItemList = OANetCommand.MakeInstance<ODGetItemListCommand>();
		getItemList.Init();
		yield return base.StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(getItemList));
		ResponseResult result = getItemList.responseResult;
		getItemList.DestroyInstance();
		Loading.ReleaseObject();
		if (result.isSuccess)
		{
			this.GetItemListCompleteServer();
		}
		else
		{
			RebootApplicationPopup.Create();
		}
	}

	/// <summary>
	/// Refreshes user info from the server into CRSystem. Any failure offers a reboot.
	/// </summary>
	private IEnumerator WaitForGetUserInfo()
	{
		NetQuery.UserInfo query = new NetQuery.UserInfo();
		query.Build();
		NetDispatcherResult result = new NetDispatcherResult();
		Loading.Create("WaitForGetUserInfo");
		yield return base.StartCoroutine(NetDispatcher.instance.DispatchSync(query, result, true));
		Loading.ReleaseObject();
		if (result.isSuccess)
		{
			NetRecive.UserInfo recivePacket = result.GetReciveData<NetRecive.UserInfo>();
			CRSystem.instance.SetUserInfo(recivePacket, false);
		}
		else
		{
			RebootApplicationPopup.Create();
		}
	}

	private void InviteRecvFailServer()
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("[InviteUnit::RecvFail]");
		}
		Loading.ReleaseObject();
	}

	/// <summary>
	/// Releases the loading indicator, then sends the whole invite again.
	/// </summary>
	private void RetryNetworkErrorServer()
	{
		Loading.ReleaseObject();
		this.SendInviteOk();
	}

	/// <summary>
	/// Replaces the local item counts with the fetched list, then shows the 10-invite reward
	/// message.
	/// </summary>
	private void GetItemListCompleteServer()
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("[InviteUnit::GetItemListcompleteServer]");
		}
		Loading.ReleaseObject();
		HTTP_GetItemList hTTP_GetItemList = (HTTP_GetItemList)HTTP_Recv.instance.GetRecvData("HTTP_GetItemList");
		if (hTTP_GetItemList != null)
		{
			if (CRSystem.instance.currentItemCount == null)
			{
				CRSystem.instance.currentItemCount = new CRSystem.ItemInfo();
			}
			// Counts are cleared first, so items missing from the fetched list end at their
			// cleared value.
			CRSystem.instance.currentItemCount.ClearData();
			CRSystem.instance.RemoveItemList();
			for (int i = 0; i < hTTP_GetItemList.itemsCount; i++)
			{
				List<CRSystem.eItemCode> itemCode = null;
				// One list entry can map to several item codes, and each of them gets that entry's
				// quantity.
				ItemDataBase.inst.GetItemIndexFromRandomIndex(hTTP_GetItemList.itemCode(i), out itemCode);
				for (int j = 0; j < itemCode.Count; j++)
				{
					CRSystem.eItemCode code = itemCode[j];
					int quantity = hTTP_GetItemList.itemCount(i);
					CRSystem.instance.currentItemCount.SetItemCount(code, quantity);
					if (Glocalization.instance.spec.isDebugLog)
					{
						Debug.Log("GetItemListcompleteServer : " + code.ToString());
					}
					// Codes ordered at or after TB_BestOil also set ToolBox to 1.
					if (code >= CRSystem.eItemCode.TB_BestOil)
					{
						CRSystem.instance.currentItemCount.SetItemCount(CRSystem.eItemCode.ToolBox, 1);
					}
				}
			}
		}
		// The message is shown even when the item data is missing. Its OK handler, EventViewOk,
		// then shows the usual completion message.
		string format = Localization.instance.Get("Event1Achieve");
		string format2 = Localization.instance.Get("EventReward1");
		string message = string.Format(format, 10) + "\n" + string.Format(format2);
		PopUp.Create(PopUp.eStyle.Done, base.gameObject, "EventViewOk", string.Empty, message, new object[0]);
	}

	private void GetItemListFailServer()
	{
		Loading.ReleaseObject();
	}

	private void RetryItemList()
	{
		Generic_HTTP.GetItemList(base.gameObject, HTTP_Recv.instance.WaitForGetItemList);
	}

	private void EventViewOk()
	{
		PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "RecvInviteComplete", new object[0]);
	}
}
