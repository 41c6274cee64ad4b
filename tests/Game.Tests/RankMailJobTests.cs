using System;
using System.Net.Http;
using System.Text;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

[Collection("engine")]
public class RankMailJobTests : EngineTest
{
	GameServer m_Server = GameServer.Start(0);
	readonly Glocalization.ServerData m_Settings = Glocalization.instance.server;
	readonly ITestOutputHelper m_Out;

	public RankMailJobTests(ITestOutputHelper output)
	{
		m_Out = output;
		Glocalization.instance.server = new Glocalization.ServerData
		{
			httpServerIP = m_Server.baseUrl,
			secureHttpServerIP = m_Server.baseUrl,
			logServerIP = m_Server.baseUrl + "/log/",
			logGameCode = m_Settings.logGameCode,
			channeldCode = m_Settings.channeldCode,
		};
		AssetBundleManager.instance.cdnReleaseURL_Android = m_Server.baseUrl;
	}

	public override void Dispose()
	{
		OSPlatformProcessInvoker.instance.ResetSingletoneModule();
		Glocalization.instance.server = m_Settings;
		m_Server.Dispose();
		base.Dispose();
	}

	// A friend of the local user who has played: an account on the server.
	void FriendPlays(string userId)
	{
		using (HttpClient client = new HttpClient())
		{
			client.PostAsync(m_Server.baseUrl + "/user/auth/login/", new StringContent("{\"wrapper\":{\"userId\":\"" + userId + "\"}}", Encoding.UTF8, "application/json")).Result.Dispose();
		}
	}

	[Fact]
	public void Explore()
	{
		FriendPlays("editor_friend_1");
		Host.Start();
		EngineHost.LoadScene("Lobby");
		for (int i = 0; i < 8; i++)
		{
			EngineHost.Run(1f);
			m_Out.WriteLine(Host.Screen());
		}
		foreach (string e in EngineHost.Errors) m_Out.WriteLine("ERR " + e);
	}
}
