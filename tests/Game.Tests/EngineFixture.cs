using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game runs on one engine loop, so the tests share it one at a time.
[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection
{
}

public abstract class EngineTest : IDisposable
{
	protected EngineTest()
	{
		EngineHost.Reset();
		EngineHost.DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	}

	// What the game's reboot clears goes for the next test too.
	public virtual void Dispose()
	{
		OSPlatformProcessInvoker.instance.ResetSingletoneModule();
		EngineHost.Reset();
	}

	// What is printed while the steps run (the server's request lines, the device's pages).
	protected static string Printed(Action steps)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			steps();
		}
		finally
		{
			Console.SetOut(console);
		}
		return printed.ToString();
	}
}

// A test with its own server stand-in, which the settings point the game and its content at.
public abstract class ServerTest : EngineTest
{
	protected GameServer m_Server = GameServer.Start(0);
	readonly Glocalization.ServerData m_Settings = Glocalization.instance.server;
	readonly BillingPlatformDefines.eBillingPlatform m_Billing = Glocalization.instance.billingPlatform;

	protected ServerTest()
	{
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
		((BillingPlatform_Editor)BillingPlatform.instance).isPaid = false;
		Glocalization.instance.billingPlatform = m_Billing;
		Glocalization.instance.server = m_Settings;
		m_Server.Dispose();
		base.Dispose();
	}

	// The lobby as the player reaches it: the title's download done (texts, data and the garage's
	// cars), then the lobby scene, which signs in and loads the lobby data itself.
	protected static void EnterLobby()
	{
		Host.Start();
		Assert.True(EngineHost.RunUntil(() =>
		{
			AssetBundleManager.instance.Init();
			return AssetBundleManager.instance.isCompletePatchResource;
		}, 20f));
		EngineHost.LoadScene("Lobby");
	}

	// The race as the player starts it: the lobby signed in and loaded, the garage's start button,
	// the mode's button touched; the race's tutorials are seen.
	protected static Player StartRace(string mode)
	{
		foreach (TutorialManager.eMessageType type in System.Enum.GetValues(typeof(TutorialManager.eMessageType)))
		{
			PlayerPrefs.SetInt(type.ToString(), 1);
		}
		EnterLobby();
		Assert.True(EngineHost.RunUntil(() => Host.Find("AttendEventPop") != null && CRSystem.instance.GetMyInfo(CRSystem.eRankType.Total) != null, 15f));
		Host.Execute("send AttendEventPop OnExit");
		Host.Execute("tap MyCarHouseTab");
		Host.Execute("send LobbyMyCarHouseMainPage OnGameStart");
		if (mode != null)
		{
			Host.Execute("tap " + mode);
		}
		Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedScene == "Game", 10f));
		Assert.True(EngineHost.RunUntil(() => Player.instance.isGameStart, 5f));
		return Player.instance;
	}

	// The lobby's automatic popups, closed the way the player closes them (a plain PopUp too: a
	// player with no ranking reward of last week is told so at each entry).
	static readonly string[] s_Closers =
	{
		"AttendEventPop OnExit", "ComeBackUserEventNotify OnOK", "SendTireEvent OnExit", "RecvGiftNotify OnOK", "PopUp OnOkClick",
		"ChaChaAwardsResultPop OnExit", "PushEquipmentGotyaPop OnClose", "MillionPromotionPopUP OnOK",
	};

	// Closes the lobby's popups, one at a time as they come, until the awaited thing is there.
	protected static bool CloseUntil(Func<bool> done)
	{
		return EngineHost.RunUntil(() =>
		{
			if (done())
			{
				return true;
			}
			foreach (string closer in s_Closers)
			{
				if (Host.Find(closer.Split(' ')[0]) != null)
				{
					Host.Execute("send " + closer);
					break;
				}
			}
			return false;
		}, 15f);
	}

	// Until the lobby's popup stage has run to its end.
	protected static bool Settle()
	{
		return CloseUntil(() =>
		{
			NotifyPopupStageLobby stage = UnityEngine.Object.FindObjectOfType<NotifyPopupStageLobby>();
			return stage != null && !stage.isExecute && Loading.currentLoading == null;
		});
	}

	// The lobby with the popups of its first entry closed; the player's account on the server.
	protected GameServer.Account EnterLobbyAndClosePopups()
	{
		EnterLobby();
		Assert.True(Settle(), Host.Screen() + string.Join("\n", EngineHost.Errors));
		return m_Server.FindAccount("editor_user");
	}

	protected static string PopupKey()
	{
		PopUp popup = PopUp.GetCurrentPopUp();
		return popup == null ? null : popup.key;
	}
}
