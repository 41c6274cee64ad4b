/*
 * Exercises three client network paths against a local GameServer: NetDispatcher queries,
 * Generic_HTTP requests whose outcome comes back to a Receiver component, and OANetCommand objects
 * run through ODNetCommandDispatcher. Each test drives the coroutines on the engine host and
 * asserts on the reply objects. A test that needs a session calls LogIn first, because later
 * requests depend on the account and key that the login stores. Several tests dispose m_Server to
 * cause transfer errors, then start a new server on the saved port.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class NetworkTests : ServerTest
{
	/// <summary>
	/// Read once because some tests replace m_Server. A restarted server must listen on this same
	/// port so that requests still reach it.
	/// </summary>
	readonly int m_Port;

	public NetworkTests()
	{
		m_Port = m_Server.port;
	}

	/// <summary>
	/// Spawned as the sender object in the Generic_HTTP tests. The tests never call these methods
	/// directly. They compare messages with the expected outcome lines, in order, for example "fail
	/// SVC_9000" then "network error".
	/// </summary>
	public class Receiver : MonoBehaviour
	{
		public List<string> messages = new List<string>();
		void CheckTireCompleteServer() { messages.Add("complete"); }
		void CheckTireFailServer(string errorCode) { messages.Add("fail " + errorCode); }
		void NetworkError() { messages.Add("network error"); }
	}

	/// <summary>
	/// Wraps the routine in Then so that done flips only after the whole routine has finished, then
	/// pumps the engine until that flag is set. Callers assert the returned value is true within
	/// the given seconds.
	/// </summary>
	static bool Run(IEnumerator routine, float seconds)
	{
		bool done = false;
		NetDispatcher.instance.StartCoroutine(Then(routine, () => done = true));
		return EngineHost.RunUntil(() => done, seconds);
	}

	/// <summary>
	/// Yields on the nested coroutine, so done runs after the routine's last step and not at its
	/// first yield.
	/// </summary>
	static IEnumerator Then(IEnumerator routine, Action done)
	{
		yield return NetDispatcher.instance.StartCoroutine(routine);
		done();
	}

	// The login as LoginManager sends it: plain, before any key is held; its reply sets the key.
	static NetRecive.Login LogIn()
	{
		NetQuery.Login query = new NetQuery.Login();
		query.Build("user-1", "access", "client", "003", true);
		NetDispatcherResult result = new NetDispatcherResult();
		// The third argument false is passed only for this login. Every other DispatchSync call
		// leaves it at its default.
		Assert.True(Run(NetDispatcher.instance.DispatchSync(query, result, false), 5f));
		NetRecive.Login reply = result.GetReciveData<NetRecive.Login>();
		reply.SetLoginInfo();
		HTTP.instance.isLogin = true;
		return reply;
	}

	/// <summary>
	/// Reads responseResult before DestroyInstance, so callers never touch the command after it is
	/// destroyed. The test fails if the dispatch does not finish within 5 seconds.
	/// </summary>
	static ResponseResult Execute(OANetCommand command, OANetCommand.eRetryType retryType)
	{
		command.retryType = retryType;
		Assert.True(Run(ODNetCommandDispatcher.instance.DispatchSync(command), 5f));
		ResponseResult result = command.responseResult;
		command.DestroyInstance();
		return result;
	}

	[Fact]
	public void DispatcherLogsInPlainThenReadsEncryptedReplies()
	{
		// LogIn must come first. UserInfo is sent with the default setting, and the asserts below
		// expect the session that the login set.
		NetRecive.Login login = LogIn();
		NetQuery.UserInfo query = new NetQuery.UserInfo();
		query.Build();
		NetDispatcherResult result = new NetDispatcherResult();

		Assert.True(Run(NetDispatcher.instance.DispatchSync(query, result), 5f));

		// The server answers only for the accountSeq and token it finds in the decrypted body.
		Assert.True(login.isSuccess);
		Assert.True(HTTP.instance.accountSeq > 0);
		Assert.True(result.isSuccess);
		NetRecive.UserInfo info = result.GetReciveData<NetRecive.UserInfo>();
		// The parsed fields are compared with the server's own values, so a reply that did not
		// decrypt or parse cannot pass.
		Assert.Equal(GameServer.TireMax, info.tireCnt);
		Assert.True(info.carSeq > 0);
		Assert.Equal(0, info._selectedCharacterNo);
	}

	[Fact]
	public void DispatcherReportsTheServersErrorCode()
	{
		// An inspection code makes the server answer with a failure. The asserts check that the
		// dispatcher reports it as a server failure rather than a network error, with the code
		// passed through unchanged.
		m_Server.inspectionErrorCode = "SVC_9001";
		NetQuery.CheckService query = new NetQuery.CheckService();
		query.Build();
		NetDispatcherResult result = new NetDispatcherResult();

		Assert.True(Run(NetDispatcher.instance.DispatchSync(query, result), 5f));

		Assert.False(result.isSuccess);
		Assert.False(result.isNetError);
		Assert.Equal("SVC_9001", result.errorCode);
	}

	[Fact]
	public void DispatcherResendsARequestThatGetsNoAnswerInTime()
	{
		// The real server is stopped and a bare listener takes its port. It accepts connections
		// but never writes, so the first request stays open with no answer.
		m_Server.Dispose();
		TcpListener silent = new TcpListener(IPAddress.Loopback, m_Port);
		silent.Start();
		// Accepted clients stay open until the end, so the unanswered request is not closed while
		// the dispatcher waits.
		List<TcpClient> held = new List<TcpClient>();
		NetQuery.CheckService query = new NetQuery.CheckService();
		query.Build();
		NetDispatcherResult result = new NetDispatcherResult();
		bool done = false;
		NetDispatcher.instance.StartCoroutine(Then(NetDispatcher.instance.DispatchSync(query, result), () => done = true));
		DateTime sent = DateTime.UtcNow;

		// The first request is taken in and never answered; the server is back before the 7 seconds end.
		Assert.True(EngineHost.RunUntil(() =>
		{
			// Pending is polled inside the frame loop because AcceptTcpClient would block the
			// thread that drives the engine.
			if (silent != null && silent.Pending()) held.Add(silent.AcceptTcpClient());
			// Once a connection has been taken and a second has passed, the listener frees the
			// port and a real server starts there. Setting silent to null makes this happen only
			// once.
			if (silent != null && held.Count > 0 && DateTime.UtcNow > sent.AddSeconds(1))
			{
				silent.Stop();
				silent = null;
				m_Server = GameServer.Start(m_Port);
			}
			return done;
		}, 12f));

		// Finishing more than 7 seconds after sending shows that the success came from a resend,
		// not from the first request.
		Assert.True(DateTime.UtcNow > sent.AddSeconds(7));
		Assert.True(result.isSuccess);
		Assert.False(result.GetReciveData<NetRecive.CheckService>().ClientFlag);
		foreach (TcpClient client in held) client.Close();
	}

	[Fact]
	public void SenderRequestIsAnsweredByItsHandlerWithTheParsedReply()
	{
		LogIn();
		GameObject sender = EngineHost.Spawn("Sender", typeof(Receiver));

		// WaitForCheckTire handles the reply for sender. After the first message, the parsed
		// HTTP_CheckTire is read from HTTP_Recv under its type name.
		Generic_HTTP.TireCheckReq(sender, HTTP_Recv.instance.WaitForCheckTire);

		Assert.True(EngineHost.RunUntil(() => sender.GetComponent<Receiver>().messages.Count > 0, 5f));
		Assert.Equal("complete", sender.GetComponent<Receiver>().messages[0]);
		HTTP_CheckTire reply = (HTTP_CheckTire)HTTP_Recv.instance.GetRecvData("HTTP_CheckTire");
		Assert.Equal(GameServer.TireMax, reply.tireCnt);
	}

	[Fact]
	public void SenderHandlerTellsAServerFailureFromATransferError()
	{
		LogIn();
		// Overwriting the token the login set makes the first request reach the server but fail
		// there. The expected list shows this arrives as "fail SVC_9000".
		HTTP.instance.token = 1;
		GameObject sender = EngineHost.Spawn("Sender", typeof(Receiver));
		List<string> messages = sender.GetComponent<Receiver>().messages;

		Generic_HTTP.TireCheckReq(sender, HTTP_Recv.instance.WaitForCheckTire);
		Assert.True(EngineHost.RunUntil(() => messages.Count > 0, 5f));
		// With the server gone, the second request gets no answer at all. The handler reports this
		// as "network error" and not as a fail code.
		m_Server.Dispose();
		Generic_HTTP.TireCheckReq(sender, HTTP_Recv.instance.WaitForCheckTire);
		Assert.True(EngineHost.RunUntil(() => messages.Count > 1, 5f));

		Assert.Equal(new[] { "fail SVC_9000", "network error" }, messages);
	}

	[Fact]
	public void CommandsReportSuccessAServerFailureAndANetworkError()
	{
		LogIn();
		ODCarListCommand carList = OANetCommand.MakeInstance<ODCarListCommand>();
		carList.Init();
		// The same path runs under three server states: normal, inspection code set, and server
		// disposed. Each result is kept after Execute destroyed its command.
		ResponseResult success = Execute(carList, OANetCommand.eRetryType.None);
		m_Server.inspectionErrorCode = "SVC_9001";
		ODCheckServiceCommand checkService = OANetCommand.MakeInstance<ODCheckServiceCommand>();
		checkService.Init();
		ResponseResult failure = Execute(checkService, OANetCommand.eRetryType.None);
		m_Server.Dispose();
		// A new instance is needed because Execute destroyed the previous one.
		checkService = OANetCommand.MakeInstance<ODCheckServiceCommand>();
		checkService.Init();
		ResponseResult netError = Execute(checkService, OANetCommand.eRetryType.None);

		Assert.True(success.isSuccess);
		HTTP_GetCarList cars = (HTTP_GetCarList)HTTP_Recv.instance.GetRecvData("HTTP_GetCarList");
		Assert.True(cars.carsCount > 0);
		Assert.False(failure.isSuccess);
		Assert.Equal("SVC_9001", failure.errorCode);
		// isNetError tells the two failures apart: false when the server answered with a code,
		// true when no answer came.
		Assert.False(failure.GetResultData<ONetCommandFailResultData>().isNetError);
		Assert.True(netError.GetResultData<ONetCommandFailResultData>().isNetError);
	}

	[Fact]
	public void CommandResendsAfterANetworkErrorWhenToldToWait()
	{
		// The server is down from the start, so the first attempt fails. WaitForSecond with 1
		// second makes the command try again after that wait instead of ending with the failure.
		m_Server.Dispose();
		ODCheckServiceCommand command = OANetCommand.MakeInstance<ODCheckServiceCommand>();
		command.Init();
		command.retryType = OANetCommand.eRetryType.WaitForSecond;
		command.retryWaitForSecond = 1f;
		bool done = false;
		NetDispatcher.instance.StartCoroutine(Then(ODNetCommandDispatcher.instance.DispatchSync(command), () => done = true));

		// The first try finds no server; the one after the wait finds it back.
		Assert.False(EngineHost.RunUntil(() => done, 0.5f));
		// Restarted after the 0.5-second check, so a later try can find it.
		m_Server = GameServer.Start(m_Port);
		Assert.True(EngineHost.RunUntil(() => done, 5f));

		Assert.True(command.responseResult.isSuccess);
	}
}
