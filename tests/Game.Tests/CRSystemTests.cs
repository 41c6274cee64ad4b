/*
 * Tests the weekly car-race ranks and game-start state that CRSystem holds. One test runs a full
 * login against the in-process server of ServerTest; the others fill rank lists by hand. Requests
 * go through Send, which runs NetDispatcher.DispatchSync as a coroutine, pumps the engine until it
 * ends and returns the typed reply. Player logs an account in first so the server has it, then
 * writes its best records straight into the server's account, so the login test later reads them
 * back as ranks. The hand-filled tests call AddRankData and then a sort or CreateRank before they
 * read any rank.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class CRSystemTests : ServerTest
{
	/// <summary>
	/// Sends one query and blocks the test until the reply is in. Then sets the flag only after the
	/// inner dispatch has finished, and RunUntil pumps frames for up to 10 seconds. The reply is
	/// read only when the dispatch reported success, so a failed or slow request fails the test
	/// here rather than later.
	/// </summary>
	static T Send<T>(NetQuery.NetQueryData query, bool isCrypto) where T : NetRecive.NetReciveData
	{
		NetDispatcherResult result = new NetDispatcherResult();
		bool done = false;
		NetDispatcher.instance.StartCoroutine(Then(NetDispatcher.instance.DispatchSync(query, result, isCrypto), () => done = true));
		Assert.True(EngineHost.RunUntil(() => done, 10f));
		Assert.True(result.isSuccess);
		return result.GetReciveData<T>();
	}

	static IEnumerator Then(IEnumerator routine, System.Action done)
	{
		// Yielding on the started coroutine waits for the whole nested routine, so done runs after
		// the reply has been stored in the result.
		yield return NetDispatcher.instance.StartCoroutine(routine);
		done();
	}

	// An account with records of this week on the server, made the way the game makes one: by a login.
	GameServer.Account Player(string userId, long driveScore, long bossScore)
	{
		NetQuery.Login login = new NetQuery.Login();
		login.Build(userId, "access", "client", Glocalization.instance.server.channeldCode, true);
		Send<NetRecive.Login>(login, false);
		// The login above is what created this account on the server, so it can be looked up by
		// the same userId.
		GameServer.Account account = m_Server.FindAccount(userId);
		account.best["001"] = new GameServer.Record { score = driveScore, carNo = 1 };
		if (bossScore > 0)
		{
			// Only a positive boss score writes a "002" record; an account given 0 has just its
			// "001" record.
			account.best["002"] = new GameServer.Record { score = bossScore, carNo = 1 };
		}
		return account;
	}

	static CRSystem.RankData Rank(long accountSeq, int score, bool isMe)
	{
		CRSystem.RankData data = new CRSystem.RankData();
		// Rank is left unset; the sort calls in the tests fill it.
		data.accountSeq = accountSeq;
		data.score = score;
		data.isMe = isMe;
		return data;
	}

	[Fact]
	public void LoginFillsTheCarDriverRanksAndAGameStartThatTheScreensRead()
	{
		Player("editor_friend_1", 900, 0);
		Player("editor_friend_2", 300, 0);
		GameServer.Account me = Player("editor_user", 500, 200);
		me.items[(int)CRSystem.eItemCode.Nos] = 2;
		SocialPlatform.instance.Login(result => Assert.True(result.isSuccess));

		// Starting from MaxCount lets the wait below see the command change to Command_Webview,
		// which happens only after this login.
		DraveLioervice.instance.currentRequestCommand = DraveLioervice.eCurrnetRequestCommand.MaxCount;
		LoginManager.instance.SocialLogin();
		Assert.True(EngineHost.RunUntil(() => HTTP.instance.isLogin && DraveLioervice.instance.currentRequestCommand == DraveLioervice.eCurrnetRequestCommand.Command_Webview, 15f));
		// Billing setup runs only after the social login has finished, and the whole login may
		// take up to 30 seconds of frames.
		LoginManager.instance.BillingPlatformInitialize();
		Assert.True(EngineHost.RunUntil(() => LoginManager.instance.isCompletedLogin, 30f));

		CRSystem system = CRSystem.instance;
		Assert.Equal(me.attendDay, AttendDataBase.instance.m_AttendDay);
		Assert.False(string.IsNullOrEmpty(system.newWeekFriendRankStarttime));
		// The server's car and character numbers start at 1 and the client's indexes start at 0,
		// so both are lowered by one.
		Assert.Equal(CarInfoManager.instance.GetCarDataByIndex(me.cars[0].carNo - 1).carName, system.recentCarName);
		Assert.Equal(me.selectedCharacterNo - 1, system.GetBestDriverServerIndex());

		// Totals are drive plus boss, ranked from the top; my entry is found in every list.
		List<CRSystem.RankData> total = system.GetRankDataList(CRSystem.eRankType.Total);
		// The totals are drive plus boss: friend_1 gets 900 + 0 = 900, me 500 + 200 = 700 and
		// friend_2 300 + 0 = 300, so they rank 1, 2, 3.
		Assert.Equal(new[] { 900, 700, 300 }, total.ConvertAll(r => r.score));
		Assert.Equal(new[] { 1, 2, 3 }, total.ConvertAll(r => r.rank));
		Assert.Equal(2, system.GetMyInfo(CRSystem.eRankType.Total).rank);
		Assert.Equal(200, system.GetMyInfo(CRSystem.ePlayLevel.Boss).score);
		Assert.Equal(1, system.GetMyInfo(CRSystem.ePlayLevel.Boss).rank);
		// No total reaches 950, so the first other entry below it is friend_1 with 900.
		Assert.Equal("editor_friend_1", system.GetCompareRank(CRSystem.eRankType.Total, 950).userId);

		// The garage's start button: the race value, the items the race begins with and one tire less.
		int tires = PlayerDataBase.instance.tireCount;
		system.playLevel = CRSystem.ePlayLevel.Normal;
		CarDynamicData car = CarInfoManager.instance.GetCarDataByName(system.recentCarName);
		NetQuery.GameStart start = new NetQuery.GameStart();
		start.Build(car.carSeq, car.index, 1);
		// Unlike the login, the game start is sent with isCrypto set. Its reply and the chosen car
		// go into UpdateServerData.
		system.UpdateServerData(Send<NetRecive.GameStart>(start, true), car);

		Assert.Equal(me.raceValue, system.raceValue);
		// The two Nos come from the server's item count that was set before the login.
		Assert.Equal(2, system.currentItemCount.GetItemCount(CRSystem.eItemCode.Nos));
		Assert.Contains(system.itemList, unit => unit.itemCode == (int)CRSystem.eItemCode.Nos && unit.itemCount == 2);
		Assert.Equal(tires - 1, PlayerDataBase.instance.tireCount);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void RanksSortDownwardAndTheComparedEntryIsTheFirstOtherOneBelowAScore()
	{
		CRSystem system = CRSystem.instance;
		system.AddRankData(CRSystem.eRankType.Total, Rank(1, 300, false));
		system.AddRankData(CRSystem.eRankType.Total, Rank(2, 800, true));
		system.AddRankData(CRSystem.eRankType.Total, Rank(3, 500, false));
		// This entry repeats accountSeq 3. The order 2, 3, 1 shows that account 3 keeps its first
		// score of 500 (900 would have put it first), and the list keeps three entries.
		system.AddRankData(CRSystem.eRankType.Total, Rank(3, 900, false));

		system.SortRank(CRSystem.eRankType.Total);

		List<CRSystem.RankData> list = system.GetRankDataList(CRSystem.eRankType.Total);
		Assert.Equal(new long[] { 2, 3, 1 }, list.ConvertAll(r => r.accountSeq));
		Assert.Equal(new[] { 1, 2, 3 }, list.ConvertAll(r => r.rank));
		// My own 800 is skipped. The first other entry below 900 is account 3 with 500, and the
		// first below 400 is account 1 with 300.
		Assert.Equal(3, system.GetCompareRank(CRSystem.eRankType.Total, 900).accountSeq);
		Assert.Equal(1, system.GetCompareRank(CRSystem.eRankType.Total, 400).accountSeq);
		// Only lower scores count, so asking with the lowest score of 300 finds nothing.
		Assert.Null(system.GetCompareRank(CRSystem.eRankType.Total, 300));
	}

	[Fact]
	public void ANewRecordRaisesTheModeAndTotalRanksAndTheTotalAddsTheOtherMode()
	{
		CRSystem system = CRSystem.instance;
		system.AddRankData(CRSystem.eRankType.Drive, Rank(1, 600, false));
		system.AddRankData(CRSystem.eRankType.Drive, Rank(2, 400, true));
		system.AddRankData(CRSystem.eRankType.Boss, Rank(1, 100, false));
		system.AddRankData(CRSystem.eRankType.Boss, Rank(2, 250, true));
		system.AddRankData(CRSystem.eRankType.Total, Rank(1, 700, false));
		system.AddRankData(CRSystem.eRankType.Total, Rank(2, 650, true));
		system.SortRankAll();

		system.playLevel = CRSystem.ePlayLevel.Normal;
		// In a mode, my score adds my best of the other mode: Normal gives 1000 + boss 250 = 1250
		// and Boss gives 1000 + drive 400 = 1400. Time attack adds nothing.
		Assert.Equal(1250, system.GetMyScore(1000));
		system.playLevel = CRSystem.ePlayLevel.Boss;
		Assert.Equal(1400, system.GetMyScore(1000));
		system.playLevel = CRSystem.ePlayLevel.TimeAttack;
		Assert.Equal(1000, system.GetMyScore(1000));

		// The result screen writes the new best into the mode entry, then ranks the mode and the total.
		system.playLevel = CRSystem.ePlayLevel.Normal;
		// The new best is written straight into my entry of the mode. CreateRank must then run on
		// the mode first and on the total second, because the total is built from the mode scores.
		system.GetMyInfo(CRSystem.ePlayLevel.Normal).score = 1000;
		system.CreateRank(system.playLevel);
		system.CreateRank(CRSystem.eRankType.Total);

		Assert.Equal(1, system.GetMyInfo(CRSystem.ePlayLevel.Normal).rank);
		Assert.Equal(1250, system.GetMyInfo(CRSystem.eRankType.Total).score);
		Assert.Equal(1, system.GetMyInfo(CRSystem.eRankType.Total).rank);
		// Position 1 of the total list is the second place, now the other player's 700.
		Assert.Equal(700, system.GetRankInfo(CRSystem.eRankType.Total, 1).score);
	}
}
