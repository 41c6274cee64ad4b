/*
 * Runs the whole game through the engine host against the test server m_Server, checking the
 * title's start-up paths and the system jobs reached from the lobby. Each test sets server fields
 * or prefs first, then starts the host, advances frames with RunUntil until a condition holds
 * within a time limit, and sends UI events by name through Host.Execute. Ok waits for a popup with
 * a given key and then presses OK on it. Logged polls the game logs the server received for one id
 * and detail pair. Every test ends by asserting that the engine recorded no errors.
 */
using System;
using System.Threading;
using UnityEngine;
using Xunit;

// The title's service check, notice, guest play and version, and the system jobs: options, log
// out, withdrawal, the back key, the device's restart request and the game log.
[Collection("engine")]
public class TitleSystemJobTests : ServerTest
{
	// The player presses OK on the popup of that message once it is up.
	static void Ok(string key)
	{
		// Both the presence and the key of the popup are checked, so the OK lands on this message
		// and not on an earlier one; if it is not up within 3 seconds the assert fails the test
		// instead of hanging.
		Assert.True(EngineHost.RunUntil(() => PopUp.GetCurrentPopUp() != null && PopUp.GetCurrentPopUp().key == key, 3f));
		Host.Execute("send PopUp OnOkClick");
	}

	// Whether the game log of that kind reached the log server.
	bool Logged(int logId, int detailId)
	{
		// The trailing comma keeps the detail exact: Logged(1, 2) looks for
		// "\"I_LogId\":1,\"I_LogDetailId\":2," and so does not match a detail of 20.
		string head = "\"I_LogId\":" + logId + ",\"I_LogDetailId\":" + detailId + ",";
		// SpinUntil polls for up to 3000 ms and returns false on timeout instead of throwing, so
		// callers assert on the result.
		return SpinWait.SpinUntil(() => m_Server.gameLogs.Exists(l => l.Contains(head)), 3000);
	}

	[Fact]
	public void MaintenanceStopsTheTitleAtTheServiceCheckAndRebootsIt()
	{
		// With SVC_9001 the title shows a popup for that code first, then the reboot popup.
		m_Server.inspectionErrorCode = "SVC_9001";
		Host.Start();

		Component title = Host.Find("Title");
		Assert.True(EngineHost.RunUntil(() => PopUp.GetCurrentPopUp() != null, 10f));
		Ok("SVC_9001");
		Ok("SERVER_FAILED_REBOOT_GAME");

		// No sign-in was asked; the title starts over.
		Assert.True(EngineHost.RunUntil(() => Host.Find("Title") != title, 2f));
		// With no Terms screen, the sign-in never started.
		Assert.Null(Host.Find("Terms"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AServiceCheckRefusedForAnotherReasonRebootsTheTitle()
	{
		// Any other refusal code skips the code's own popup and goes straight to the reboot popup.
		m_Server.inspectionErrorCode = "SVC_9000";
		Host.Start();

		Component title = Host.Find("Title");
		Assert.True(EngineHost.RunUntil(() => PopUp.GetCurrentPopUp() != null, 10f));
		Ok("SERVER_FAILED_REBOOT_GAME");
		// Comparing against the Title captured before the reboot proves that a new title was
		// built.
		Assert.True(EngineHost.RunUntil(() => Host.Find("Title") != title, 2f));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AForcedUpdateOpensTheStoreAndQuits()
	{
		m_Server.inspectionErrorCode = "SVC_9002";
		Host.Start();
		Assert.True(EngineHost.RunUntil(() => PopUp.GetCurrentPopUp() != null, 10f));

		// The store page is opened where the device would show it.
		string opened = Printed(() =>
		{
			// Printed returns the output of its action, so the press and the wait for quit both
			// sit inside it to catch the OpenURL line.
			Ok("SVC_9002");
			Assert.True(EngineHost.RunUntil(() => EngineHost.QuitRequested, 2f));
		});
		Assert.Contains("OpenURL: " + Glocalization.instance.address.marketURL, opened);
		Assert.Null(Host.Find("Terms"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheTitleShowsTheServersBannerAndNoticeThenTheVersionAndTheSignIn()
	{
		m_Server.noticeUrl = m_Server.baseUrl + "/notice/";
		m_Server.notice = "Season 3 is open";
		Host.Start();
		GameUIModule.TitleScene.Title title = (GameUIModule.TitleScene.Title)Host.Find("Title");

		// The banner waits for the player to close it, with "not today" ticked.
		Assert.True(EngineHost.RunUntil(() => HTTP_Recv.instance.GetRecvData("HTTP_CheckNotice") != null, 10f));
		// The short run shows that the sign-in stays held while the banner is open.
		EngineHost.Run(0.2f);
		Assert.Null(Host.Find("Terms"));
		Assert.Contains(m_Server.noticeUrl, AndroidDevice.WebViews);
		// Ticking the box before OnExit is what stores today's date under TitleMainBanner, which
		// the test checks after the sign-in appears.
		title.noticeUrl.checkBox.isChecked = true;
		Host.Execute("send NoticeUrl OnExit");
		Assert.DoesNotContain(m_Server.noticeUrl, AndroidDevice.WebViews);

		// The device shows the notice text and the player presses OK; then the sign-in.
		Assert.True(EngineHost.RunUntil(() => Host.Find("Terms") != null, 2f));
		Assert.Equal(1f, title.version.alpha);
		Assert.Equal("Ver. " + AndroidDevice.AppVersion, title.version.text);
		Assert.Equal(DateTime.Now.Date, Convert.ToDateTime(PlayerPrefs.GetString("TitleMainBanner")).Date);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AGuestRacesWithoutSigningInToTheGuestEndAndEachDayCountsAfresh()
	{
		// Only the day of the month is stored, so yesterday's day with the count at the limit must
		// reset the count to 0 on the guest click, and the first race then makes it 1.
		GamePrefs.instance.guestLastPlayDay = DateTime.Now.AddDays(-1).Day;
		GamePrefs.instance.guestPlayCount = Glocalization.instance.spec.allowGuestPlayCount;
		Host.Start();

		// The guest button, which shows after the title's download when the sign-in fails.
		Assert.True(EngineHost.RunUntil(() => Host.Find("Terms") != null, 30f));
		Host.Execute("send Title OnClickGuestPlay");
		Assert.Equal(0, GamePrefs.instance.guestPlayCount);
		Host.Execute("send PopUp OnOkClick");
		Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedScene == "Game" && Player.instance.isGameStart, 5f));
		Assert.Equal(1, GamePrefs.instance.guestPlayCount);
		Assert.Equal(DateTime.Now.Day, GamePrefs.instance.guestLastPlayDay);
		Assert.True(CRSystem.instance.isGuestLogin);
		Assert.False(HTTP.instance.isLogin);

		// The race runs on the reserved road and car with the game's own data, and ends with no
		// server: one guest game fewer is left.
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<Background>().GetCurrentMap());
		Assert.True(Hurdle.HurdleDataBase.instance.GetSectionGroupCount() > 0);
		// Zero oil and zero speed end the race without any player input.
		Player.instance.oil = 0f;
		Player.instance.speed = 0f;
		Assert.True(EngineHost.RunUntil(() => PopupKey() == "GuestLoginMessage", 10f));
		// The popup's first list value is the number of guest games left: with a limit of N and
		// one game played, N - 1.
		Assert.Equal(Glocalization.instance.spec.allowGuestPlayCount - 1, PopUp.GetCurrentPopUp().list[0]);
		Host.Execute("send PopUp OnCancelClick");
		Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedScene == "Title", 3f));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AGuestWhoPlayedTheDaysGamesIsRefused()
	{
		// The same day with the count at the limit means no reset, so the guest is refused and the
		// count stays unchanged.
		GamePrefs.instance.guestLastPlayDay = DateTime.Now.Day;
		GamePrefs.instance.guestPlayCount = Glocalization.instance.spec.allowGuestPlayCount;
		Host.Start();
		// One frame brings the title up before the guest click is sent.
		EngineHost.Frame();

		Host.Execute("send Title OnClickGuestPlay");
		Host.Execute("send PopUp OnOkClick");
		EngineHost.Run(0.3f);
		Assert.Equal("Title", EngineHost.LoadedScene);
		Assert.False(CRSystem.instance.isGuestLogin);
		Assert.Equal(Glocalization.instance.spec.allowGuestPlayCount, GamePrefs.instance.guestPlayCount);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void OptionsSwitchSoundQualityGiftsBoastAndPrivacy()
	{
		// The returned account is the server's copy, whose flags show whether each switch reached
		// the server.
		GameServer.Account account = EnterLobbyAndClosePopups();
		Host.Execute("send LobbyMain OnClickOption");
		OptionMain option = (OptionMain)Host.Find("OptionMain");
		EngineHost.Frame();
		Assert.Equal("editor_user", option.userID_Label.text);

		// Sound and quality are local, so volume and PlayerPrefs change at once; the next three
		// switches wait with RunUntil.
		Host.Execute("send OptionMain OnSoundFlag");
		Host.Execute("send OptionMain OnQualityFlag");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("switch_off", option.soundSprite.spriteName);
		Assert.Equal((int)PlayOption.eQuality.Low, PlayerPrefs.GetInt("PlayQuality"));
		Assert.Equal("switch_on", option.qualitySprite.spriteName);

		Host.Execute("send OptionMain OnRecvMsg");
		Assert.True(EngineHost.RunUntil(() => option.recvMsgSprite.spriteName == "switch_off", 3f));
		Host.Execute("send OptionMain OnAlert");
		Assert.True(EngineHost.RunUntil(() => option.boastSprite.spriteName == "switch_off", 3f));
		Host.Execute("send OptionMain OnPrivacy");
		Assert.True(EngineHost.RunUntil(() => option.privacySprite.spriteName == "switch_on", 3f));
		// OnRecvMsg clears allowPresent, OnAlert sets boastReject and OnPrivacy sets privacyAgree.
		Assert.False(account.allowPresent);
		Assert.True(account.boastReject);
		Assert.True(account.privacyAgree);

		// A second press turns the profile back off.
		Host.Execute("send OptionMain OnPrivacy");
		Assert.True(EngineHost.RunUntil(() => option.privacySprite.spriteName == "switch_off", 3f));
		Assert.False(account.privacyAgree);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void LoggingOutSignsOutOfTheServerAndTheSocialPlatformAndRestartsTheTitle()
	{
		EnterLobbyAndClosePopups();
		Host.Execute("send LobbyMain OnClickOption");
		Host.Execute("send OptionMain OnLogOut");
		Ok("KakaoLogOut");

		Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedScene == "Title", 3f));
		Assert.False(HTTP.instance.isLogin);
		// A value of 0 here shows that the social sign-in was cleared as well as the server one.
		Assert.Equal(0, PlayerPrefs.GetInt("SocialPlatform_Editor_Login"));
		// Log out records id 1 with detail 2, the same pair the device's quit records.
		Assert.True(Logged(1, 2));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void WithdrawingMarksTheAccountAndRestartsTheTitle()
	{
		GameServer.Account account = EnterLobbyAndClosePopups();
		Host.Execute("send LobbyMain OnClickOption");
		Host.Execute("send OptionMain OnWithOut");
		// Withdrawal asks twice, a notice and then a message, before it acts.
		Ok("WithOutNotice");
		Ok("WithOutMsg");

		Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedScene == "Title", 3f));
		Assert.True(account.withdrawal);
		Assert.False(HTTP.instance.isLogin);
		Assert.Equal(0, PlayerPrefs.GetInt("SocialPlatform_Editor_Login"));
		// Withdrawal records id 1 with detail 6.
		Assert.True(Logged(1, 6));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheBackKeyOpensTheExitPopupAndTheDevicesQuitLogsOutFirst()
	{
		EnterLobbyAndClosePopups();

		// The back key asks the publisher's exit popup, whose answer is the player's quit.
		Host.Execute("back");
		// One frame is enough for the exit answer to request the quit after logging out.
		EngineHost.Frame();
		Assert.True(EngineHost.QuitRequested);
		Assert.False(HTTP.instance.isLogin);
		Assert.True(Logged(1, 2));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheDevicesRestartRequestAsksThenRebootsToTheTitle()
	{
		EnterLobbyAndClosePopups();
		// Keeping the old instance lets the test prove that the reboot replaced CRSystem.
		CRSystem before = CRSystem.instance;
		// Sends the message that the Android plugin receiver gets, with Restart as its argument.
		Host.Execute("send OSPlatformPluginReciver_Android OnRequestRestart Restart");
		Ok("Restart");

		Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedScene == "Title", 3f));
		Assert.False(HTTP.instance.isLogin);
		Assert.NotSame(before, CRSystem.instance);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheLoginIsLoggedWithThePlayersAccount()
	{
		GameServer.Account account = EnterLobbyAndClosePopups();

		Assert.True(Logged(1, 1));
		// Logged has already found a match, so Find cannot return null here.
		string log = m_Server.gameLogs.Find(l => l.Contains("\"I_LogId\":1,\"I_LogDetailId\":1,"));
		Assert.Contains("\"I_ChannelUserId\":\"editor_user\",\"I_PCSeq\":" + account.accountSeq + ",", log);
		// The closing brace after the trophy shows it is the last field of the log.
		Assert.Contains("\"Trophy\":" + account.trophy + "}", log);
		Assert.Empty(EngineHost.Errors);
	}
}
