using UnityEngine;
using Xunit;

[Collection("engine")]
public class StartTests : ServerTest
{
	[Fact]
	public void TheGameGoesFromTheTitleIntoTheLobbyWithThePlayersCurrenciesFromTheServer()
	{
		Host.Start();

		// The logo, the title animation, the download, the service check, and the social sign-in,
		// which asks a new player to accept the terms.
		Assert.True(EngineHost.RunUntil(() => Host.Find("Terms") != null, 30f));
		// The title animation ended with the logo in its corner and the subtitle's last sprite in place.
		TitleAnimSequence anim = UnityEngine.Object.FindObjectOfType<TitleAnimSequence>();
		Assert.Equal(new Vector3(-186f, 174f, 0f), anim.transform.localPosition);
		Assert.Equal("Title_season3_04", anim.subTitle.subTitleB.spriteName);
		Assert.Equal(new Vector3(45f, -51f, 0f), anim.subTitle.subTitleB.transform.localPosition);
		Assert.Equal("The download failed. Yes quits the game, No tries again.", Localization.instance.Get("RetryNetworkError"));

		// OK takes a touch only once both boxes are ticked.
		Host.Execute("tap checkButton1");
		Host.Execute("tap okButton");
		Assert.NotNull(Host.Find("Terms"));
		Host.Execute("tap checkButton2");
		Host.Execute("tap okButton");
		Assert.True(EngineHost.RunUntil(() => HTTP.instance.isLogin, 15f));
		Host.Execute("tap Title");

		// The lobby shows the currencies the server keeps for the player.
		GameServer.Account account = null;
		Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedScene == "Lobby" && (account = m_Server.FindAccount("editor_user")) != null
			&& Host.Screen().Contains("MyMoney: " + account.gold + "\n") && Host.Screen().Contains("MyTrophy: " + account.trophy + "\n"), 30f));
		Assert.Null(Loading.currentLoading);
		Assert.Empty(EngineHost.Errors);

		// A second start finds the downloads in the data folder (it asks the server for no bundle) and
		// the sign-in remembered.
		OSPlatformProcessInvoker.instance.ResetSingletoneModule();
		EngineHost.Reset();
		AssetBundleManager.instance.cdnReleaseURL_Android = m_Server.baseUrl;
		string requests = Printed(() =>
		{
			Host.Start();
			Assert.True(EngineHost.RunUntil(() => HTTP.instance.isLogin, 30f));
			Host.Execute("tap Title");
			Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedScene == "Lobby", 15f));
		});
		Assert.Contains("/patch/list/", requests);
		Assert.DoesNotContain("/patch/bundle/", requests);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AUserInfoTheServerRefusesStopsTheDataLoadingAtTheRebootPopup()
	{
		// The server cannot describe an account with no car, so it refuses its user info.
		m_Server.CreateAccount("editor_user").cars.Clear();
		Host.Start();
		Assert.True(EngineHost.RunUntil(() => Host.Find("Terms") != null, 30f));
		Host.Execute("tap checkButton1");
		Host.Execute("tap checkButton2");
		Host.Execute("tap okButton");
		Assert.True(EngineHost.RunUntil(() => HTTP.instance.isLogin, 15f));
		string requests = Printed(() =>
		{
			Host.Execute("tap Title");
			Assert.True(EngineHost.RunUntil(() => PopupKey() == "SERVER_FAILED_REBOOT_GAME", 15f));
			EngineHost.RunUntil(() => false, 2f);
		});
		Assert.Contains("/user/info/get/ SVC_9000", requests);
		Assert.DoesNotContain("/skill/get/list/", requests);
		Assert.False(LoginManager.instance.isCompletedLogin);
	}

	[Fact]
	public void APatchListThatCannotBeHadAsksToRetryAndTheRetryPatches()
	{
		int port = m_Server.port;
		m_Server.Dispose();

		AssetBundleManager.instance.Init();
		Assert.True(EngineHost.RunUntil(() => PopUp.GetCurrentPopUp() != null, 10f));
		Assert.Equal("The download failed. Yes quits the game, No tries again.", PopUp.GetCurrentPopUp().key);

		m_Server = GameServer.Start(port);
		Host.Execute("send PopUp OnCancelClick");
		Assert.True(EngineHost.RunUntil(() =>
		{
			AssetBundleManager.instance.Init();
			return AssetBundleManager.instance.isCompletePatchResource;
		}, 20f));
		Assert.Null(Loading.currentLoading);
		Assert.Empty(EngineHost.Errors);
	}
}
