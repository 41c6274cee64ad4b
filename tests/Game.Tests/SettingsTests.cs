/*
 * Checks two engine-side pieces that need no login. The first is Localization, which reads the
 * shipped string table and then the one AssetBundleManager downloads from a local GameServer. The
 * second is ResponseSyncReciver's wait for an answer.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class SettingsTests : EngineTest
{
	[Fact]
	public void TextComesFromTheShippedTableAndThenTheDownloadedOne()
	{
		// A server whose string table holds another text than the shipped one.
		string resources = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
		File.WriteAllText(Path.Combine(resources, "StringTable.txt"), "RetryNetworkError = The downloaded text.\n");
		using (GameServer server = GameServer.Start(0, resources))
		{
			// Pointing the release URL at the local server makes Init download from it. The text
			// is checked before Init so that the change is visible.
			AssetBundleManager.instance.cdnReleaseURL_Android = server.baseUrl;
			Assert.Equal("The download failed. Yes quits the game, No tries again.", Localization.instance.Get("RetryNetworkError"));

			AssetBundleManager.instance.Init();
			Assert.True(EngineHost.RunUntil(() => AssetBundleManager.instance.isCompletePatchResource, 20f));

			Assert.Equal("The downloaded text.", Localization.instance.Get("RetryNetworkError"));
			// A key in neither table comes back as the key itself.
			Assert.Equal("NoSuchKey", Localization.instance.Get("NoSuchKey"));
		}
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
		// The answer is given by calling responseHandle directly.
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

	/// <summary>
	/// Yields on WaitForRecive as a nested coroutine and then records reciver.result, so answers
	/// grows only after the wait has ended.
	/// </summary>
	static IEnumerator Wait(ResponseSyncReciver reciver, List<ResponseResult> answers)
	{
		yield return reciver.StartCoroutine(reciver.WaitForRecive());
		answers.Add(reciver.result);
	}
}
