/*
 * Keeps the player's gift list from the server as data entries plus one UI row per entry, and
 * keeps the two lists in step. Init fetches the list; CreateMailBox rebuilds data and rows,
 * filling each sender name from the total ranking and the friend list when they match.
 * OnAllRecvGift claims up to 50 gifts at once. On success, RemoveMailBoxInfo either drops those 50
 * entries or keeps only gift types 100 to 104, and user info is refreshed. The remove methods use
 * each row's data.presentSeq and its index field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MailBoxScrollList : MonoBehaviour
{
	public class MailBoxData
	{
		public long presentSeq;

		public long accountSeq;

		public long presentQty;

		public string recvDate;

		public string nickName;

		public string presentType;
	}

	public GameObject mailBoxScrollUnit;

	public UIButton allOkButton;

	public LobbyMailBoxAndInvite_MailBoxPage mailBoxPage;

	public List<MailBoxData> mailBoxDataList = new List<MailBoxData>();

	private List<MailBoxScrollUnit> mailBoxUnitList = new List<MailBoxScrollUnit>();

	/// <summary>
	/// Number of slots sent by the last OnAllRecvGift. RemoveMailBoxInfo uses it to pick its
	/// branch.
	/// </summary>
	private int presentCount;

	public int mailBoxCount
	{
		get
		{
			return this.mailBoxDataList.Count;
		}
	}

	/// <summary>
	/// Returns 0 for an index out of range and for gift types 100 to 104. Otherwise it returns that
	/// entry's presentSeq.
	/// </summary>
	public long _presentSeq(int index)
	{
		if (index < this.mailBoxDataList.Count)
		{
			if (this.mailBoxDataList[index].presentType == "100" || this.mailBoxDataList[index].presentType == "101" || this.mailBoxDataList[index].presentType == "102" || this.mailBoxDataList[index].presentType == "103" || this.mailBoxDataList[index].presentType == "104")
			{
				return 0L;
			}
			return this.mailBoxDataList[index].presentSeq;
		}
		return 0L;
	}

	public void Init()
	{
		this.allOkButton.isEnabled = false;
		// Moves the parent back to the origin before the list is filled.
		base.transform.parent.transform.localPosition = new Vector3(0f, 0f, 0f);
		base.StartCoroutine(this.ReciveGiftList());
	}

	private IEnumerator ReciveGiftList()
	{
		NetQuery.GiftList query = new NetQuery.GiftList();
		query.Build();
		NetDispatcherResult result = new NetDispatcherResult();
		Loading.Create("ReciveGiftList");
		yield return base.StartCoroutine(NetDispatcher.instance.DispatchSync(query, result, true));
		Loading.ReleaseObject();
		if (result.isSuccess)
		{
			this.mailBoxPage.SetVisibleLoading(false);
			NetRecive.GiftList recivePacket = result.GetReciveData<NetRecive.GiftList>();
			this.CreateMailBox(recivePacket);
			if (recivePacket.giftListNum > 0)
			{
				this.allOkButton.isEnabled = true;
			}
			else
			{
				this.allOkButton.isEnabled = false;
			}
		}
		else
		{
			RebootApplicationPopup.Create();
		}
	}

	/// <summary>
	/// Rebuilds everything: the old data and rows are cleared first, then one entry and one row are
	/// made per gift, in server order.
	/// </summary>
	public void CreateMailBox(NetRecive.GiftList mailBox)
	{
		this.mailBoxDataList.Clear();
		this.RemoveMailBoxUnitList();
		for (int i = 0; i < mailBox.giftListNum; i++)
		{
			MailBoxData mailBoxData = new MailBoxData();
			mailBoxData.accountSeq = mailBox.GetAccountSeq(i);
			mailBoxData.presentSeq = mailBox.GetPresentSeq(i);
			mailBoxData.recvDate = mailBox.GetRecvDate(i);
			mailBoxData.presentQty = mailBox.GetPresentQty(i);
			mailBoxData.presentType = mailBox.GetPresentType(i);
			// The default name is a localized string. It is replaced only when the sender matches
			// a ranking entry and that entry's userId matches an app friend.
			mailBoxData.nickName = Localization.instance.Get("WithOutUserGift");
			List<CRSystem.RankData> rankDataList = CRSystem.instance.GetRankDataList(CRSystem.eRankType.Total);
			CRSystem.RankData rankData = null;
			// The loop does not stop at a match, so if accountSeq occurs more than once, the last
			// match wins.
			foreach (CRSystem.RankData current in rankDataList)
			{
				if (current.accountSeq == mailBoxData.accountSeq)
				{
					rankData = current;
				}
			}
			if (rankData != null)
			{
				SocialPlatformData.SocialPlatformFriendData appFriendDataForGameServerID = SocialPlatformDataBase.instance.friendDataList.GetAppFriendDataForGameServerID(rankData.userId);
				if (appFriendDataForGameServerID != null)
				{
					mailBoxData.nickName = appFriendDataForGameServerID.nickName;
				}
			}
			this.mailBoxDataList.Add(mailBoxData);
		}
		for (int j = 0; j < this.mailBoxDataList.Count; j++)
		{
			MailBoxScrollUnit mailBoxScrollUnit = this.CreateMailBoxUnit(j);
			// The grid is repositioned after each row is added, before the row is filled.
			base.GetComponent<UIGrid>().Reposition();
			MailBoxData data = this.mailBoxDataList[j];
			mailBoxScrollUnit.Init(j, data);
		}
		if (mailBox.giftListNum > 0)
		{
			this.allOkButton.isEnabled = true;
		}
		else
		{
			this.allOkButton.isEnabled = false;
		}
		base.transform.parent.GetComponentInChildren<UIDraggablePanel>().repositionClipping = true;
	}

	private MailBoxScrollUnit CreateMailBoxUnit(int count)
	{
		GameObject gameObject = Object.Instantiate(this.mailBoxScrollUnit) as GameObject;
		gameObject.transform.parent = base.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		// The name is the row number padded to four digits; for example, 7 gives "0007_GiftUnit".
		string name = string.Format("{0:D4}_GiftUnit", count);
		gameObject.name = name;
		MailBoxScrollUnit component = gameObject.GetComponent<MailBoxScrollUnit>();
		component.mailBoxScrollList = this;
		this.mailBoxUnitList.Add(component);
		return component;
	}

	/// <summary>
	/// A full batch drops the first 50 data entries and re-inits the first up-to-20 existing rows
	/// with what remains; a smaller batch keeps only the gift types 100 to 104.
	/// </summary>
	public void RemoveMailBoxInfo(int count)
	{
		if (count >= 50)
		{
			this.mailBoxDataList.RemoveRange(0, 50);
			// Re-inits at most 20 rows. For example, 73 entries minus 50 leaves 23, and rows 0 to
			// 19 get entries 0 to 19. This assumes that many rows exist.
			int num = Mathf.Clamp(this.mailBoxDataList.Count, 0, 20);
			for (int i = 0; i < num; i++)
			{
				MailBoxScrollUnit mailBoxScrollUnit = this.mailBoxUnitList[i];
				MailBoxData data = this.mailBoxDataList[i];
				mailBoxScrollUnit.Init(i, data);
			}
		}
		else
		{
			this.RemoveMailBoxExcludeGacha();
		}
	}

	/// <summary>
	/// Removes only the first entry with this presentSeq. The break is needed because changing a
	/// List inside foreach makes the next step throw.
	/// </summary>
	public void RemoveMailBoxData(long presentSeq)
	{
		foreach (MailBoxData current in this.mailBoxDataList)
		{
			if (current.presentSeq == presentSeq)
			{
				this.mailBoxDataList.Remove(current);
				break;
			}
		}
	}

	/// <summary>
	/// Destroys the row whose data has this presentSeq, then renumbers the rest and slides the rows
	/// at or after its index up by one cell.
	/// </summary>
	public void RemoveMailBoxUnit(long presentSeq)
	{
		// num stays 0 if no row matches. num2 is the row count before the removal.
		int num = 0;
		int num2 = this.mailBoxUnitList.Count;
		foreach (MailBoxScrollUnit current in this.mailBoxUnitList)
		{
			if (current.data.presentSeq == presentSeq)
			{
				num = current.index;
				Object.DestroyImmediate(current.gameObject);
				this.mailBoxUnitList.Remove(current);
				break;
			}
		}
		// The renumbering assumes each index equals the row's place in the list. For example,
		// removing index 2 of five rows gives the four remaining rows indexes 0 to 3, and the rows
		// now at 2 and 3 tween up one cellHeight over 0.2 seconds.
		if (num != num2)
		{
			int num3 = 0;
			foreach (MailBoxScrollUnit current2 in this.mailBoxUnitList)
			{
				if (num <= num3)
				{
					current2.index = num3;
					Vector3 localPosition = current2.transform.localPosition;
					TweenPosition.Begin(current2.gameObject, 0.2f, new Vector3(localPosition.x, localPosition.y + base.GetComponent<UIGrid>().cellHeight, localPosition.z));
				}
				else
				{
					current2.index = num3;
				}
				num3++;
			}
		}
	}

	/// <summary>
	/// Destroys every row at once and empties the list. The data list is left unchanged.
	/// </summary>
	public void RemoveMailBoxUnitList()
	{
		foreach (MailBoxScrollUnit current in this.mailBoxUnitList)
		{
			Object.DestroyImmediate(current.gameObject);
		}
		this.mailBoxUnitList.Clear();
	}

	public void GiftListFail()
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("[GiftListFail]");
		}
		this.mailBoxPage.SetVisibleLoading(false);
	}

	/// <summary>
	/// Collects sequence numbers from the front of the data: 50 slots when there are at least 50
	/// entries, otherwise one slot per entry. Types 100 to 104 fill their slot with 0. For example,
	/// 73 entries sends 50 and 12 sends 12, and presentCount records that number.
	/// </summary>
	public void OnAllRecvGift()
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("[OnAllRecvGift]");
		}
		this.presentCount = 0;
		long[] array;
		if (this.mailBoxCount >= 50)
		{
			array = new long[50];
			for (int i = 0; i < array.Length; i++)
			{
				if (this.presentCount >= 50)
				{
					break;
				}
				array[i] = this._presentSeq(i);
				this.presentCount++;
			}
		}
		else
		{
			array = new long[this.mailBoxCount];
			for (int j = 0; j < this.mailBoxCount; j++)
			{
				array[j] = this._presentSeq(j);
				this.presentCount++;
			}
		}
		base.StartCoroutine(this.ReqeustReciveAllGift(array));
	}

	private IEnumerator ReqeustReciveAllGift(long[] PresentSequenceArray)
	{
		Loading.Create("ReqeustReciveAllGift");
		ODReciveAllGiftCommand command = OANetCommand.MakeInstance<ODReciveAllGiftCommand>();
		command.Init(PresentSequenceArray);
		yield return base.StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		ResponseResult result = command.responseResult;
		// The command and the loading indicator are released before branching.
		command.DestroyInstance();
		Loading.ReleaseObject();
		if (result.isSuccess)
		{
			this.RecvAllGiftCompleteServer();
		}
		else
		{
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, result.errorCode, new object[0]);
		}
	}

	public void RecvAllGiftCompleteServer()
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("[Gift::RecvAllGiftCompleteServer]");
		}
		// With presentCount 50 the first 50 entries are dropped. Any smaller count keeps only
		// entries of types 100 to 104 and rebuilds their rows.
		this.RemoveMailBoxInfo(this.presentCount);
		PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "RecvAllGiftComplete", new object[0]);
		// The button is only turned off here, never on.
		if (this.mailBoxCount == 0)
		{
			this.allOkButton.isEnabled = false;
		}
		GameEventSystem.instance.OnMailBoxNewItem(false);
		base.StartCoroutine(this.WaitForGetUserInfo());
	}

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

	public void RecvAllGiftFailServer()
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("[Gift::RecvAllGiftFailServer]");
		}
		this.mailBoxPage.SetVisibleLoading(false);
	}

	private void RestartGame()
	{
		OSPlatform.instance.RebootApplication();
	}

	/// <summary>
	/// Keeps only data entries of gift types 100 to 104, destroys all rows, and builds a fresh row
	/// for each kept entry, numbered from 0.
	/// </summary>
	private void RemoveMailBoxExcludeGacha()
	{
		List<MailBoxData> list = new List<MailBoxData>();
		List<MailBoxScrollUnit> list2 = new List<MailBoxScrollUnit>();
		list.Clear();
		list2.Clear();
		foreach (MailBoxData current in this.mailBoxDataList)
		{
			if (current.presentType == "100" || current.presentType == "101" || current.presentType == "102" || current.presentType == "103" || current.presentType == "104")
			{
				list.Add(current);
			}
		}
		foreach (MailBoxScrollUnit current2 in this.mailBoxUnitList)
		{
			if (current2.data.presentType == "100" || current2.data.presentType == "101" || current2.data.presentType == "102" || current2.data.presentType == "103" || current2.data.presentType == "104")
			{
				list2.Add(current2);
			}
		}
		this.mailBoxDataList.Clear();
		this.RemoveMailBoxUnitList();
		for (int i = 0; i < list.Count; i++)
		{
			MailBoxScrollUnit mailBoxScrollUnit = this.CreateMailBoxUnit(i);
			base.GetComponent<UIGrid>().Reposition();
			MailBoxData data = list[i];
			mailBoxScrollUnit.Init(i, data);
		}
		// mailBoxDataList gets its own copy of list, so the Clear on the next line leaves it intact.
		this.mailBoxDataList = new List<MailBoxData>(list);
		list.Clear();
		list2.Clear();
	}
}
