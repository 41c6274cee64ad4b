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

		DraveLioervice.instance.currentRequestCommand = DraveLioervice.eCurrnetRequestCommand.MaxCount;
		LoginManager.instance.SocialLogin();
		Assert.True(EngineHost.RunUntil(() => HTTP.instance.isLogin && DraveLioervice.instance.currentRequestCommand == DraveLioervice.eCurrnetRequestCommand.Command_Webview, 15f));
		Assert.Empty(EngineHost.Errors);
	}

	// The "buy trophies" offer popup, bought: it closes itself after a purchase, or shows the
	// failure's key in a popup; that key is returned.
	static string BuyNoneBuyUserOffer()
	{
		NoneBuyUser offer = NoneBuyUser.Create(null);
		offer.gameObject.SendMessage("BuyOk");
		Assert.True(EngineHost.RunUntil(() => offer == null || PopUp.GetCurrentPopUp() != null, 15f));
		Assert.Empty(EngineHost.Errors);
		PopUp popup = PopUp.GetCurrentPopUp();
		return popup == null ? null : popup.key;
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
		SocialPlatform.instance.Logout(null);
		Assert.Equal(SocialPlatformResponseResult.Initialize.eSuccessType.SessionIsNotProper, Initialize());
	}

	[Fact]
	public void AnUnpaidPurchaseShowsTheStoreFailureAndGivesNothing()
	{
		LogIn();
		long trophies = m_Server.FindAccount("editor_user").trophy;

		Assert.Equal("BilingPlatform_ER_1001", BuyNoneBuyUserOffer());
		Assert.Equal(trophies, m_Server.FindAccount("editor_user").trophy);
	}

	[Fact]
	public void APaidPurchaseIsRegisteredAndConfirmedWithTheServer()
	{
		Glocalization.instance.billingPlatform = BillingPlatformDefines.eBillingPlatform.DraveLio;
		LogIn();
		GameServer.Account account = m_Server.FindAccount("editor_user");
		long trophies = account.trophy;
		((BillingPlatform_Editor)BillingPlatform.instance).isPaid = true;

		Assert.Null(BuyNoneBuyUserOffer());
		Assert.Equal(trophies + StorePayDataBase.instance.GetDataByItemCode(StorePayDataBase.eItemCode.Event_NoneBuyUser).trophyCount, account.trophy);
		Assert.Empty(account.pendingPurchases);
	}

	[Fact]
	public void AnUnpaidRegisteredPurchaseIsCancelledWithTheServer()
	{
		Glocalization.instance.billingPlatform = BillingPlatformDefines.eBillingPlatform.DraveLio;
		LogIn();
		GameServer.Account account = m_Server.FindAccount("editor_user");
		long trophies = account.trophy;

		Assert.Equal("BilingPlatform_ER_1001", BuyNoneBuyUserOffer());
		Assert.Equal(trophies, account.trophy);
		Assert.Empty(account.pendingPurchases);
	}
}
