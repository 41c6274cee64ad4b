/*
 * Drives the lobby's ranking, mailbox and invite screens against a local GameServer. Other players
 * are made by Post calls straight to the server's routes, and their records are edited on the
 * server's Account objects before EnterRanking opens the lobby, so the client reads them on its
 * first load. The helpers wait for a popup or a row, read text through Host.Screen, and press
 * buttons by sending a method name to an object. Ok returns each popup's key, so a test can check
 * the chain of messages in order.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class RankMailJobTests : ServerTest
{
	// A request to the server as another device of the settings' friend list sends it.
	JsonObject Post(string path, JsonObject body, bool plain = false)
	{
		using (HttpClient client = new HttpClient())
		{
			string text = new JsonObject { ["wrapper"] = body }.ToJsonString();
			string reply = client.PostAsync(m_Server.baseUrl + path, new StringContent(plain ? text : GameServer.Encrypt(text), Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;
			return (JsonObject)JsonNode.Parse(plain ? reply : GameServer.Decrypt(reply));
		}
	}

	// A user plays on another device: its game signs in to the server, which makes its account,
	// and gives its name; the day's attendance reward is taken there.
	GameServer.Account Plays(string userId, string nickName)
	{
		Post("/user/auth/login/", new JsonObject { ["userId"] = userId }, true);
		GameServer.Account account = m_Server.FindAccount(userId);
		// Clearing presents here means later Assert.Single and Assert.Empty checks on presents
		// count only what the test adds.
		account.presents.Clear();
		// Unlike the login, this request goes encrypted and needs the accountSeq and token the
		// login created.
		Post("/user/info/update/", new JsonObject { ["accountSeq"] = account.accountSeq, ["token"] = account.token, ["nickName"] = nickName, ["pictureUrl"] = string.Empty });
		return account;
	}

	void SendsTire(GameServer.Account from, GameServer.Account to)
	{
		// Goes to the server directly, bypassing the client. The test fails unless the reply's
		// success is true.
		Assert.True((bool)Post("/tire/present/send/", new JsonObject { ["accountSeq"] = from.accountSeq, ["token"] = from.token, ["targetAccountSeq"] = to.accountSeq })["success"]);
	}

	// The lobby, done when the friend ranking shows its rows.
	static void EnterRanking()
	{
		EnterLobby();
		// Also waiting for Loading.currentLoading to be null keeps the test from tapping rows
		// while a load is still showing.
		Assert.True(EngineHost.RunUntil(() => Host.Find("FriendRankScrollUnit") != null && Loading.currentLoading == null, 15f));
	}

	// A popup of the lobby's chain, waited for and closed by its exit button.
	static void Close(string popup, string exit = "OnExit")
	{
		// The popup name is the assert's message, so a timeout says which popup never came.
		Assert.True(EngineHost.RunUntil(() => Host.Find(popup) != null, 5f), popup);
		// exit defaults to OnExit. The result popups pass OnExitResult instead.
		Host.Execute("send " + popup + " " + exit);
	}

	// The message popup's key once it shows, then its OK.
	static string Ok()
	{
		Assert.True(EngineHost.RunUntil(() => PopUp.GetCurrentPopUp() != null && Loading.currentLoading == null, 5f));
		// The key is read before OK is pressed. One frame then runs so that the popup can close
		// before the caller's next step.
		string key = PopUp.GetCurrentPopUp().key;
		Host.Execute("send PopUp OnOkClick");
		EngineHost.Frame();
		return key;
	}

	// The friend ranking's row of a user.
	static FriendRankScrollUnit Row(string userId)
	{
		foreach (GameObject go in EngineHost.Objects)
		{
			// go is tested first because destroyed objects may still be in the list. Only active
			// rows count, so a hidden row on another page is never returned.
			FriendRankScrollUnit unit = go ? go.GetComponent<FriendRankScrollUnit>() : null;
			if (unit != null && go.activeInHierarchy && unit.rankData != null && unit.rankData.userId == userId)
			{
				return unit;
			}
		}
		return null;
	}

	// The component wherever it is in the scene, shown or not.
	static T Any<T>() where T : Component
	{
		// Unlike Row, inactive objects count too. The first match in EngineHost.Objects order is
		// returned, or null if there is none.
		foreach (GameObject go in EngineHost.Objects)
		{
			T c = go ? go.GetComponent<T>() : null;
			if (c != null)
			{
				return c;
			}
		}
		return null;
	}

	// The name on a row of last week's ranking, by its place.
	static string RowOfLastWeek(int index)
	{
		// Rows are named by their index padded to four digits, so index 0 looks for
		// "0000_LastWeekRankUnit". A missing row throws, because Find returns null.
		return GameObject.Find(string.Format("{0:D4}_LastWeekRankUnit", index)).GetComponent<LastWeekRankScrollUnit>().nameLabel.text;
	}

	static bool Shows(string text)
	{
		// A substring match on the whole screen text. Callers end the text with "\n" to pin a
		// label's full value, so Shows("Score: 900\n") is false when the screen holds "Score:
		// 9000\n".
		return Host.Screen().Contains(text);
	}

	[Fact]
	public void TheFriendRankingSendsAFriendATireAndTheOwnRowRefusesTires()
	{
		// The record is set before EnterRanking so that the client's first ranking load includes
		// it.
		Plays("editor_friend_1", "Friend 1").best["001"] = new GameServer.Record { score = 5000 };
		EnterRanking();

		// Best score first; the countdown to the week's reset.
		Assert.Equal(1, Row("editor_friend_1").rankData.rank);
		Assert.Equal(2, Row("editor_user").rankData.rank);
		Assert.True(EngineHost.RunUntil(() => Shows("EndTime: Resets in "), 3f));

		UICamera.Tap(Row("editor_friend_1").tireGiftButton.gameObject);
		Assert.Equal("SendTire", Ok());
		Assert.Equal("SentTire", Ok());
		GameServer.Account me = m_Server.FindAccount("editor_user");
		GameServer.Present gift = Assert.Single(m_Server.FindAccount("editor_friend_1").presents);
		Assert.Equal(me.accountSeq, gift.fromAccountSeq);
		Assert.Equal("001", gift.presentType);
		// The row updates only after the reply, so sentPresent is awaited before the button state
		// is read.
		Assert.True(EngineHost.RunUntil(() => Row("editor_friend_1").rankData.sentPresent, 3f));
		Assert.False(Row("editor_friend_1").tireGiftButton.isEnabled);

		// The own row is sent OnCanPresent directly instead of being tapped. The expected Refusal
		// turns canPresent off on the client and allowPresent off on the server.
		Row("editor_user").SendMessage("OnCanPresent");
		Assert.Equal("Refusal", Ok());
		Assert.True(EngineHost.RunUntil(() => !PlayerDataBase.instance.canPresent, 3f));
		Assert.False(me.allowPresent);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AFriendIsAskedForTrophiesOnceADayAndSendingOpensTheTrophyShop()
	{
		Plays("editor_friend_1", "Friend 1");
		EnterRanking();

		UICamera.Tap(Row("editor_friend_1").sendTrophyButton.gameObject);
		// The first pass asks for trophies, and the dialog is gone after its two popups.
		Host.Execute("send SendOrPleaseTrophy OnPleaseTrophy");
		Assert.Equal("PleaseMessage", Ok());
		Assert.Equal("PleaseSendMessageOk", Ok());
		Assert.Null(Host.Find("SendOrPleaseTrophy"));

		Row("editor_friend_1").SendMessage("OnGiveTrophyGift");
		// After one ask, pleaseButton is disabled: this is the once-a-day limit. Sending instead
		// closes the dialog and opens ShopTrophy.
		Assert.False(((SendOrPleaseTrophy)Host.Find("SendOrPleaseTrophy")).pleaseButton.isEnabled);
		Host.Execute("send SendOrPleaseTrophy OnSendTrophy");
		Assert.Equal("SendPresentMent", Ok());
		Assert.True(EngineHost.RunUntil(() => Host.Find("ShopTrophy") != null, 3f));
		Assert.Null(Host.Find("SendOrPleaseTrophy"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheGlobalRankingShowsThePlayersClassPlaceAndGroup()
	{
		// editor_user also goes through Plays so its 9000 is on the server. The global page shows
		// the player's own place, rank 1 at 0%, and never the friend's 5000.
		Plays("editor_user", "Driver").best["001"] = new GameServer.Record { score = 9000 };
		Plays("editor_friend_1", "Friend 1").best["001"] = new GameServer.Record { score = 5000 };
		EnterRanking();

		Host.Execute("tap LobbyRank_GlobalRankPageTab");
		Assert.True(EngineHost.RunUntil(() => Shows("Score: 9000\n") && Shows("EndTime: Resets in "), 5f));
		Assert.True(Shows("rankLabel: 1\n") && Shows("percentLabel: 0%\n"));
		Assert.False(Shows("Score: 5000"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void LastSeasonsLadderClassPaysPointsThatTheRouletteSpends()
	{
		GameServer.Account me = Plays("editor_user", "Driver");
		// The lastWeek record is what the ladder reward is judged on. The asserts expect it to be
		// paid as 2000 ladder points.
		me.lastWeek["001"] = new GameServer.Record { score = 9000 };
		EnterRanking();

		// The lobby's popups in turn: the reward of the ladder's top class.
		Close("SendTireEvent");
		Assert.True(EngineHost.RunUntil(() => Shows("rewardLabel: 2000\n"), 5f));
		Assert.True(me.ladderRewardTaken);
		Assert.Equal(2000, me.ladderPoint);
		Close("UIGlobalRankingResultPopup", "OnExitResult");

		// Gold and trophy are summed because the roulette may pay either. One spin costs the 500
		// shown as wastePoint, so 2000 − 500 = 1500 remains.
		long wealth = me.gold + me.trophy;
		UIGlobalRankingGotyaPopup.Create(null);
		Assert.True(EngineHost.RunUntil(() => Shows("0: Gold\n") && Shows("wastePoint: 500\n"), 5f));
		Host.Execute("send GlobalRankingGotyaRullet OnSpin");
		Assert.True(EngineHost.RunUntil(() => me.ladderPoint == 1500, 5f));
		Assert.True(me.gold + me.trophy > wealth);
		Assert.True(EngineHost.RunUntil(() => Shows("currentPoint: 1500\n"), 3f));

		Host.Execute("send GlobalRankingGotyaMain _OnGetProductBtn");
		Assert.True(EngineHost.RunUntil(() => Host.Find("UIGlobalRankingProDuctListPopup") != null && Loading.currentLoading == null, 5f));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheTimeAttackRankingListsTheFastestFirstAndLastWeeksPlaceIsShownOnce()
	{
		GameServer.Account me = Plays("editor_user", "Driver");
		// Time attack scores are times: 65000 shows as 01:05.00 and 61000 as 01:01.00. The smaller
		// time ranks first, so Friend 1 heads both this week's and last week's lists.
		me.best["003"] = new GameServer.Record { score = 65000, carNo = 1 };
		me.lastWeek["003"] = new GameServer.Record { score = 66000, carNo = 1 };
		GameServer.Account friend = Plays("editor_friend_1", "Friend 1");
		friend.best["003"] = new GameServer.Record { score = 61000, carNo = 1 };
		friend.lastWeek["003"] = new GameServer.Record { score = 62000, carNo = 1 };
		EnterRanking();

		Host.Execute("tap LobbyRank_TimeAttackRankPageTab");
		Assert.True(EngineHost.RunUntil(() => Shows("timeLabel: 01:05.00\n") && GameObject.Find("0001_LastWeekRankUnit") != null, 5f));
		Assert.Equal("Friend 1", TimeAttackRankingDataBase.instance.GetUserList()[0].m_rankData.nickname);
		Assert.True(Shows("timeLabel: 01:01.00\n"));
		Assert.Equal("Friend 1", RowOfLastWeek(0));
		Assert.Equal("Driver", RowOfLastWeek(1));
		Close("LastWeekTimeAttackBG");

		// Switching tabs away and back checks that the last-week popup does not open a second
		// time.
		Host.Execute("tap LobbyRank_FriendRankPageTab");
		Host.Execute("tap LobbyRank_TimeAttackRankPageTab");
		EngineHost.Run(0.5f);
		Assert.Null(Host.Find("LastWeekTimeAttackBG"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ANewWeekShowsLastWeeksRankingAndPaysItsReward()
	{
		GameServer.Account me = Plays("editor_user", "Driver");
		me.best["001"] = new GameServer.Record { score = 9000 };
		// week is moved back by one, so each account's records belong to a week that has already
		// ended.
		me.week--;
		GameServer.Account friend = Plays("editor_friend_1", "Friend 1");
		friend.best["001"] = new GameServer.Record { score = 5000 };
		friend.week--;
		// Read before entry so the final check can expect exactly 3 more trophies.
		long trophies = me.trophy;
		EnterRanking();

		Assert.NotNull(Host.Find("LastWeekRankBG"));
		Assert.Equal("rewardMent", Ok());
		Assert.Equal("Driver", RowOfLastWeek(0));
		Assert.Equal("Friend 1", RowOfLastWeek(1));
		Assert.True(me.weekRewardTaken);
		Close("LastWeekRankBG");

		// The reward waits in the mailbox; taken, the top bar shows it.
		Assert.True(CloseUntil(() => Host.Find("UIGlobalRankingResultPopup") != null));
		Close("UIGlobalRankingResultPopup", "OnExitResult");
		Assert.True(Settle());
		GameServer.Present reward = Assert.Single(me.presents);
		// The reward carries -1 as its sender and 3 as its quantity. That 3 is the amount the top
		// bar's MyTrophy must grow by.
		Assert.Equal(-1, reward.fromAccountSeq);
		Assert.Equal(3, reward.presentQty);
		Host.Execute("tap MailBoxTab");
		Assert.True(EngineHost.RunUntil(() => Host.Find("MailBoxScrollUnit") != null && Loading.currentLoading == null, 5f));
		Host.Execute("send MailBoxScrollUnit OnGetGift");
		Ok();
		Assert.True(EngineHost.RunUntil(() => Shows("MyTrophy: " + (trophies + 3) + "\n"), 5f));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ANewWeekAfterAWeekWithoutRacesTellsThereIsNoReward()
	{
		GameServer.Account me = Plays("editor_user", "Driver");
		// Only week is moved back, with no best record, so the ended week had no races. The first
		// popup is NotRewardUser and the trophy count stays the same.
		me.week--;
		long trophies = me.trophy;
		EnterRanking();

		Assert.Equal("NotRewardUser", Ok());
		Assert.Equal("Driver", RowOfLastWeek(0));
		Assert.Equal(trophies, me.trophy);
		Close("LastWeekRankBG");
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheRankPageOpensTheEquipmentPageTheTireEventAndTheNotice()
	{
		EnterRanking();

		Host.Execute("send LobbyRank_FriendRankPage OnSendTireEventScore");
		// The tire event popup must show the same sendTireScore that PlayerDataBase holds.
		Assert.True(EngineHost.RunUntil(() => Shows("scoreLabel: " + PlayerDataBase.instance.sendTireScore + "\n") && Host.Find("SendTireEvent") != null, 3f));
		Close("SendTireEvent");

		Host.Execute("send LobbyRank_FriendRankPage OnAlertPop");
		// OnAlertPop counts as done once the ResponseSyncReciver object is gone.
		Assert.True(EngineHost.RunUntil(() => Host.Find("ResponseSyncReciver") == null, 3f));

		Host.Execute("send LobbyRank_FriendRankPage OnEquipmentPage");
		// Opening the equipment page must also remove the rank page.
		Assert.True(EngineHost.RunUntil(() => Host.Find("LobbyEquipmentPage") != null && Host.Find("LobbyRankPage") == null, 3f));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheMailboxTakesOnePresentThenAllTheRest()
	{
		GameServer.Account friend1 = Plays("editor_friend_1", "Friend 1");
		GameServer.Account friend2 = Plays("editor_friend_2", "Friend 2");
		EnterRanking();
		GameServer.Account me = m_Server.FindAccount("editor_user");
		me.presents.Clear();	// the day's attendance reward, taken
		SendsTire(friend1, me);
		SendsTire(friend2, me);
		// Sent at the start of the player's day: the game reads the server's time as UTC, nine hours
		// behind the device's day.
		me.presents.ForEach(p => p.recvDate = DateTime.Today.AddHours(-9).ToString("yyyy-MM-dd HH:mm:ss"));
		// Counts are compared with this starting value, so the checks hold whatever tire count the
		// account began with.
		int tires = me.tires;

		Host.Execute("tap MailBoxTab");
		LobbyMailBoxAndInvite_MailBoxPage page = Any<LobbyMailBoxAndInvite_MailBoxPage>();
		// Two presents come from the two SendsTire calls. Friend 1's present, sent first, is
		// expected at index 0.
		Assert.True(EngineHost.RunUntil(() => page.mailBoxList.mailBoxCount == 2 && Loading.currentLoading == null, 5f));
		Assert.Equal("Friend 1", page.mailBoxList.mailBoxDataList[0].nickName);
		Assert.True(page.allOkButton.isEnabled);
		// Expected texts are built from the same Localization keys and templates, so they do not
		// depend on the table's wording.
		Assert.True(Shows("Comment_Label: " + string.Format(Localization.instance.Get("FriendPresent"), "Friend 1", Localization.instance.Get("TireName"), 1) + "\n"));
		Assert.True(Shows("D-day_Label: " + Localization.instance.Get("ToDay") + "\n"));

		Host.Execute("send MailBoxScrollUnit OnGetGift");
		Assert.Equal("RecvTireComplete", Ok());
		Assert.Equal(tires + 1, me.tires);
		Assert.Equal(tires + 1, PlayerDataBase.instance.tireCount);
		// One present stays both in the client list and on the server.
		Assert.Equal(1, page.mailBoxList.mailBoxCount);
		Assert.Single(me.presents);

		Assert.Equal(string.Empty, Host.Execute("tap allOkButton"));
		Assert.Equal("RecvAllGiftComplete", Ok());
		Assert.Empty(me.presents);
		Assert.Equal(tires + 2, me.tires);
		Assert.True(EngineHost.RunUntil(() => PlayerDataBase.instance.tireCount == tires + 2 && Loading.currentLoading == null, 5f));
		Assert.Equal(0, page.mailBoxList.mailBoxCount);
		Assert.False(page.allOkButton.isEnabled);

		// An equipment present is not taken with the rest: it stays listed, and counted.
		string today = DateTime.Today.AddHours(-9).ToString("yyyy-MM-dd HH:mm:ss");
		// These presents are added straight to the account, not sent, so presentSeq is set by
		// hand. The take-all leaves only type "100".
		me.presents.Add(new GameServer.Present { presentSeq = 900001, fromAccountSeq = friend1.accountSeq, presentType = "003", presentQty = 100, recvDate = today });
		me.presents.Add(new GameServer.Present { presentSeq = 900002, fromAccountSeq = friend2.accountSeq, presentType = "100", presentQty = 1, recvDate = today });
		// Switching to the invite tab and back reloads the mailbox list so it picks up the two
		// presents added on the server.
		Host.Execute("tap LobbyMailBoxAndInvite_InvitePageTab");
		Host.Execute("tap LobbyMailBoxAndInvite_MailBoxPageTab");
		Assert.True(EngineHost.RunUntil(() => page.mailBoxList.mailBoxCount == 2 && Loading.currentLoading == null, 5f));
		Host.Execute("tap allOkButton");
		Assert.Equal("RecvAllGiftComplete", Ok());
		Assert.Equal("100", Assert.Single(page.mailBoxList.mailBoxDataList).presentType);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AFriendWhoDoesNotPlayIsInvitedOnce()
	{
		EnterRanking();

		Host.Execute("tap MailBoxTab");
		Host.Execute("tap LobbyMailBoxAndInvite_InvitePageTab");
		// Contact 1 comes from the social data's non-app friend list loaded at login.
		Assert.True(EngineHost.RunUntil(() => Shows("userIdLabel: Contact 1\n"), 3f));
		Host.Execute("tap inviteButton");
		Assert.Equal("InviteMessage", Ok());
		Assert.Equal("RecvInviteComplete", Ok());
		GameServer.Account me = m_Server.FindAccount("editor_user");
		// invitations holds one entry whose first element is the contact's key.
		Assert.Equal("editor_contact_1", Assert.Single(me.invitations)[0]);
		Assert.Equal(1, PlayerDataBase.instance.inviteCount);
		Assert.False(((InviteScrollUnit)Host.Find("InviteScrollUnit")).inviteButton.isEnabled);

		// The list read again the same day offers no second invite.
		Host.Execute("tap LobbyMailBoxAndInvite_MailBoxPageTab");
		Host.Execute("wait 1");
		Host.Execute("tap LobbyMailBoxAndInvite_InvitePageTab");
		Assert.True(EngineHost.RunUntil(() => Shows("userIdLabel: Contact 1\n"), 3f));
		Assert.False(((InviteScrollUnit)Host.Find("InviteScrollUnit")).inviteButton.isEnabled);
		// The disabled button is tapped anyway. After half a second, no InviteMessage popup may be
		// showing.
		Host.Execute("tap inviteButton");
		EngineHost.Run(0.5f);
		Assert.NotEqual("InviteMessage", PopupKey());

		// One contact more than the four rows in view: each of the five gets a row.
		for (int i = 2; i <= 5; i++)
		{
			// Contacts 2 to 5 are added to the client's list only, giving five rows in all.
			SocialPlatformDataBase.instance.friendDataList.noneAppFriendList.Add(new SocialPlatformData.SocialPlatformNoneAppFriendData { userID = "editor_contact_" + i, nickName = "Contact " + i });
		}
		Host.Execute("tap LobbyMailBoxAndInvite_MailBoxPageTab");
		Host.Execute("tap LobbyMailBoxAndInvite_InvitePageTab");
		Assert.True(EngineHost.RunUntil(() => Shows("userIdLabel: Contact 5\n"), 3f));
		Assert.Empty(EngineHost.Errors);
	}
}
