/*
 * Checks the social platform's session and login flow on the engine host. Initialize reports
 * whether a session exists, and LogIn runs the platform login and then LoginManager.SocialLogin
 * until the game server session is set. The test runs these in order: no session at first, then
 * the filled social data and a server account, then a session kept until Logout.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class PlatformTests : ServerTest
{
	// What the program's start does: the objects the device sends its answers to.
	public PlatformTests()
	{
		Assert.NotNull(OSPlatformPluginReciver.instance);
		Assert.NotNull(DraveLioervicePluginReciver.instance);
	}

	/// <summary>
	/// answer is read as soon as Initialize returns, with no frames run, so the callback must
	/// already have run during the call.
	/// </summary>
	static SocialPlatformResponseResult.Initialize.eSuccessType Initialize()
	{
		ResponseResult answer = null;
		SocialPlatform.instance.Initialize(result => answer = result);
		Assert.True(answer.isSuccess);
		return answer.GetResultData<SocialPlatformResponseResult.Initialize>().successType;
	}

	// The title's social login, then LoginManager's social data loading and game-server login, up to
	// the web view it opens last.
	void LogIn()
	{
		ResponseResult answer = null;
		SocialPlatform.instance.Login(result => answer = result);
		Assert.True(answer.isSuccess);

		// MaxCount is set first so that the wait below can tell when the flow reaches
		// Command_Webview. The wait needs both that value and HTTP.instance.isLogin before it
		// ends.
		DraveLioervice.instance.currentRequestCommand = DraveLioervice.eCurrnetRequestCommand.MaxCount;
		LoginManager.instance.SocialLogin();
		Assert.True(EngineHost.RunUntil(() => HTTP.instance.isLogin && DraveLioervice.instance.currentRequestCommand == DraveLioervice.eCurrnetRequestCommand.Command_Webview, 15f));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void SocialInitializeAsksForALoginThenTheLoginFillsTheDataBaseAndSignsInToTheServer()
	{
		Assert.Equal(SocialPlatformResponseResult.Initialize.eSuccessType.SessionIsNotProper, Initialize());

		LogIn();

		SocialPlatformDataBase socialData = SocialPlatformDataBase.instance;
		Assert.Equal("editor_user", socialData.userData.gameServerUserID);
		Assert.Equal("Driver", socialData.userData.nickName);
		Assert.Equal(2, socialData.friendDataList.appFriendList.Count);
		Assert.Equal("Friend 2", socialData.friendDataList.GetAppFriendDataForGameServerID("editor_friend_2").nickName);
		Assert.Equal("editor_contact_1", socialData.friendDataList.noneAppFriendList[0].GetInviteUserKey());
		Assert.True(socialData.friendDataList.isRecivedAppFriendList && socialData.friendDataList.isRecivedNoneAppFriendList);
		Assert.NotNull(m_Server.FindAccount("editor_user"));

		// The session is kept until logout.
		Assert.Equal(SocialPlatformResponseResult.Initialize.eSuccessType.AreadyLogin, Initialize());
		// Passing null as the callback means nothing reads the logout's own answer. The following
		// Initialize call shows its effect.
		SocialPlatform.instance.Logout(null);
		Assert.Equal(SocialPlatformResponseResult.Initialize.eSuccessType.SessionIsNotProper, Initialize());
	}
}
