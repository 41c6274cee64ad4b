using System.Collections;
using System.Collections.Generic;
using CryptographyUtils;
using Om.Util;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class SettingsTests : EngineTest
{
	// A guard whose stored word a memory editor has changed.
	class TamperedInt : CryptoInt
	{
		public TamperedInt(int value) : base(value)
		{
			m_Hidden ^= 0x100;
		}
	}

	[Fact]
	public void SettingsComeFromTheFileAndPointAtTheLocalServer()
	{
		Glocalization settings = Glocalization.instance;

		Assert.Equal(SocialPlatformDefines.eSocialPlatform.CustomMode, settings.socialPlatform);
		Assert.Equal("http://127.0.0.1:5080", settings.server.httpServerIP);
		Assert.StartsWith("http://127.0.0.1:5080/", settings.server.logServerIP);
		Assert.Equal(CRSystem.eCarClassType.R, settings.spec.limiteClassLevel);
		Assert.Equal(600f, settings.spec.tireRecoverySecondTime);
	}

	[Fact]
	public void TextComesFromTheShippedTableAndThenTheDownloadedOne()
	{
		using (GameServer server = GameServer.Start(0))
		{
			AssetBundleManager.instance.cdnReleaseURL_Android = server.baseUrl;
			Assert.Equal("The download failed. Yes quits the game, No tries again.", Localization.instance.Get("RetryNetworkError"));

			AssetBundleManager.instance.Init();
			Assert.True(EngineHost.RunUntil(() => AssetBundleManager.instance.isCompletePatchResource, 20f));

			Assert.Equal("The download failed. Yes quits the game, No tries again.", Localization.instance.Get("RetryNetworkError"));
			Assert.Equal("NoSuchKey", Localization.instance.Get("NoSuchKey"));
		}
	}

	[Fact]
	public void GuardsGiveBackTheirValueAfterReKeysAndReportATamperedOne()
	{
		CryptoInt coin = -123456;
		CryptoFloat oil = 3.8f;
		CryptoIntTimer timer = 2.5f;
		for (int i = 0; i < 5; ++i)
		{
			coin = (int)coin;
			oil = (float)oil;
			timer = (float)timer;
		}

		Assert.Equal(-123456, (int)coin);
		Assert.Equal(3.8f, (float)oil);
		Assert.Equal(2.5f, (float)timer);
		Assert.Equal(600000, new IntCrypto(600000).Get());
		Assert.Equal(1100f, new FloatCrypto(1100f).Get());
		Assert.Empty(EngineHost.Errors);

		int read = new TamperedInt(7);
		Assert.NotEqual(7, read);
		Assert.Single(EngineHost.Errors);
	}

	[Fact]
	public void SyncReciverWaitsForItsAnswer()
	{
		ResponseSyncReciver reciver = ResponseSyncReciver.MakeInstance();
		List<ResponseResult> answers = new List<ResponseResult>();
		reciver.StartCoroutine(Wait(reciver, answers));

		EngineHost.Run(0.2f);
		Assert.Empty(answers);

		ResponseResult result = new ResponseResult();
		result.InitFail("SVC_9001");
		reciver.responseHandle(result);

		Assert.True(EngineHost.RunUntil(() => answers.Count == 1, 1f));
		Assert.False(answers[0].isSuccess);
		Assert.Equal("SVC_9001", answers[0].errorCode);

		// An answer given before the wait starts ends the wait at once.
		ResponseSyncReciver early = ResponseSyncReciver.MakeInstance();
		early.responseHandle(new ResponseResult());
		early.StartCoroutine(Wait(early, answers));
		Assert.True(EngineHost.RunUntil(() => answers.Count == 2, 1f));
	}

	static IEnumerator Wait(ResponseSyncReciver reciver, List<ResponseResult> answers)
	{
		yield return reciver.StartCoroutine(reciver.WaitForRecive());
		answers.Add(reciver.result);
	}

	[Fact]
	public void RegisteredMakerPutsTheGamesClassesInPlace()
	{
		InstanceMaker.Register(new InstanceMakerDelegate_Custom());

		Assert.IsType<OSPlatformProcessInvoker_Custom>(InstanceMaker.instance.MakeInstance<OSPlatformProcessInvoker>());
		Assert.IsType<SetupStartupGameObject_Custom>(InstanceMaker.instance.MakeInstance<SetupStartupGameObject>());
	}
}
