using UnityEngine;
using Xunit;

[Collection("engine")]
public class InterfaceTests : EngineTest
{
	public InterfaceTests()
	{
		CRSystem.instance.lobbyInitCount = 0;
		CRSystem.instance.myCarHouseEnterCount = 0;
		CRSystem.instance.isPurchased = false;
		CRSystem.instance.isNewPresent = false;
		CRSystem.instance.newWeek = false;
		CRSystem.instance.isTakeTrophy = false;
		CRSystem.instance.isShowDormancyReward = false;
		AttendDataBase.instance.m_AttendResultCode = 0;
		PlayerDataBase.instance.isRewardCompleteFlag = true;
	}

	static bool Shown<T>() where T : Object
	{
		return Object.FindObjectOfType<T>() != null;
	}

	static bool Appears<T>() where T : Object
	{
		return EngineHost.RunUntil(Shown<T>, 2f);
	}

	static void Close<T>(string method) where T : Component
	{
		Object.FindObjectOfType<T>().SendMessage(method);
	}

	static void Races(int count)
	{
		for (int i = 0; i < count; ++i)
		{
			GameEventSystem.instance.OnInGameCompleteFinish();
		}
	}

	[Fact]
	public void LobbyStageShowsWhatItsConditionsAllowOneAtATimeInItsOrder()
	{
		CRSystem.instance.isNewPresent = true;
		CRSystem.instance.lobbyInitCount++;	// the lobby counts its entries
		NotifyPopupManager.instance.Execute(NotifyPopupDatabase.eStageType.Lobby);

		// First entry: the tire event, then, each once the one before has closed, the new presents
		// and the awards result; no offer before two races.
		Assert.True(Appears<SendTireEvent>());
		EngineHost.Run(0.2f);
		Assert.False(Shown<RecvGiftNotify>());
		Close<SendTireEvent>("OnExit");
		Assert.True(Appears<RecvGiftNotify>());
		Assert.False(Shown<ChaChaAwardsResultPop>());
		Close<RecvGiftNotify>("OnOK");
		Assert.True(Appears<ChaChaAwardsResultPop>());
		Close<ChaChaAwardsResultPop>("OnExit");
		EngineHost.Run(0.3f);
		Assert.False(Shown<NoneBuyUser>());

		// Second entry after two races: nothing of the first entry again, and the offer shows.
		Races(2);
		CRSystem.instance.lobbyInitCount++;	// the lobby counts its entries
		NotifyPopupManager.instance.Execute(NotifyPopupDatabase.eStageType.Lobby);
		Assert.True(Appears<NoneBuyUser>());
		Assert.False(Shown<SendTireEvent>() || Shown<RecvGiftNotify>() || Shown<ChaChaAwardsResultPop>());
		Close<NoneBuyUser>("OnExit");
		EngineHost.Run(0.3f);

		// Two more races the same day: the offer waits for tomorrow.
		Races(2);
		CRSystem.instance.lobbyInitCount++;	// the lobby counts its entries
		NotifyPopupManager.instance.Execute(NotifyPopupDatabase.eStageType.Lobby);
		Assert.False(Appears<NoneBuyUser>());
		Assert.Empty(EngineHost.Errors);
	}
}
