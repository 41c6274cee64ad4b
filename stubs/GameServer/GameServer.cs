// Stand-in for the game's server, which cannot be had: HTTP on 127.0.0.1. It answers every path the
// game posts with the keys the game reads, computed from the request and from per-account state kept
// in memory; it serves the patch list and the data bundles the title downloads, built from the game's
// own data files; it keeps the game log's form posts. Always HTTP 200; failures travel as
// success:false with an "SVC_nnnn" errorCode. Replies are encrypted with the key handed out at login,
// except those the game reads as plain text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

public sealed partial class GameServer : IDisposable
{
	// One key and vector for every client: accountSeq travels inside the cipher text, so the key
	// cannot be picked per account before decrypting.
	public const string CryptoKey = "k7Qm2Vx9Lp4Rt8Zc";
	public const string InitialVector = "Hn3Wb6Ys1Df5Gj0u";

	// Replies the game reads as plain text; the logout's too, as the game has
	// ended its session by the time the reply comes.
	static readonly HashSet<string> s_PlainReplies = new HashSet<string>
	{
		"/service/inspection/check/", "/service/notice/get/", "/service/whitelist/",
		"/user/auth/login/", "/user/auth/Verifytoken/", "/user/auth/logout/",
	};

	static readonly HashSet<string> s_NoAccount = new HashSet<string>
	{
		"/service/inspection/check/", "/service/notice/get/", "/service/whitelist/", "/service/resource/carlist/",
		"/user/auth/login/", "/user/auth/Verifytoken/", "/user/auth/cancelwithdrawal/", "/user/dummy/list/get/",
		"/event/Award/AwardRecordInfo/", "/event/getTurboCharterInfo/", "/check/achievementClient/",
	};

	readonly HttpListener m_Listener = new HttpListener();
	readonly object m_Lock = new object();
	readonly Dictionary<string, Func<Request, JsonObject>> m_Routes = new Dictionary<string, Func<Request, JsonObject>>();
	readonly List<string> m_GameLogs = new List<string>();

	public int port { get; }
	public string baseUrl => "http://127.0.0.1:" + port;
	public string resourcesPath { get; }

	/// <summary>Answer of the service check: null when open, "SVC_9001" (inspection) or "SVC_9002" (forced update).</summary>
	public string inspectionErrorCode;
	/// <summary>The notice text and its page, empty for none.</summary>
	public string notice = string.Empty;
	public string noticeUrl = string.Empty;

	GameServer(int port, string resourcesPath)
	{
		this.port = port;
		this.resourcesPath = resourcesPath ?? FindResources();
		AddRoutes();
		m_Listener.Prefixes.Add(baseUrl + "/");
		m_Listener.Start();
		Task.Run(Listen);
	}

	/// <summary>Starts listening on 127.0.0.1; port 0 takes a free one. The game's data files are read
	/// from resourcesPath, by default the project's src/Resources.</summary>
	public static GameServer Start(int port = 5080, string resourcesPath = null)
	{
		if (port == 0)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		return new GameServer(port, resourcesPath);
	}

	public void Dispose()
	{
		if (m_Listener.IsListening)
		{
			m_Listener.Stop();
		}
		m_Listener.Close();
	}

	/// <summary>The "body" field of every game log form post, in order of arrival. A form post is told
	/// from a game request by its fields: cipher text (Base64) holds no '&amp;'.</summary>
	public List<string> gameLogs
	{
		get
		{
			lock (m_Lock)
			{
				return new List<string>(m_GameLogs);
			}
		}
	}

	static string FindResources()
	{
		foreach (System.Reflection.AssemblyMetadataAttribute a in typeof(GameServer).Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyMetadataAttribute), false))
		{
			if (a.Key == "GameResources" && Directory.Exists(a.Value))
			{
				return Path.GetFullPath(a.Value);
			}
		}
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
		{
			string candidate = Path.Combine(d.FullName, "src", "Resources");
			if (Directory.Exists(candidate))
			{
				return candidate;
			}
		}
		return Path.Combine(AppContext.BaseDirectory, "Resources");
	}

	async Task Listen()
	{
		while (m_Listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = await m_Listener.GetContextAsync().ConfigureAwait(false);
			}
			catch (Exception)
			{
				return;
			}
			_ = Task.Run(() => Answer(context));
		}
	}

	void Answer(HttpListenerContext context)
	{
		string contentType = "application/json; charset=utf-8";
		byte[] reply;
		try
		{
			string path = context.Request.Url.AbsolutePath;
			string text;
			using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
			{
				text = reader.ReadToEnd();
			}
			if (path.StartsWith("/patch/"))
			{
				Console.WriteLine(path);
				reply = Content(path, context.Request.Url, out contentType);
			}
			else if (context.Request.HttpMethod == "GET")
			{
				Console.WriteLine(path);
				contentType = "text/html; charset=utf-8";
				reply = Encoding.UTF8.GetBytes(WebPage(path, context.Request.Url.Query));
			}
			else if (!text.TrimStart().StartsWith("{") && (text.Contains("&") || text.StartsWith("destination=")))
			{
				Console.WriteLine(path);
				contentType = "text/plain";
				reply = Encoding.UTF8.GetBytes(TakeLog(text));
			}
			else
			{
				reply = Encoding.UTF8.GetBytes(Reply(path, text));
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("[GameServer] " + e);
			reply = Encoding.UTF8.GetBytes(Fail("SVC_9000").ToJsonString());
		}
		try
		{
			context.Response.StatusCode = 200;
			context.Response.ContentType = contentType;
			context.Response.ContentLength64 = reply.Length;
			context.Response.OutputStream.Write(reply, 0, reply.Length);
			context.Response.Close();
		}
		catch (Exception)
		{
		}
	}

	/// <summary>A game request: plain JSON before login, Base64 cipher text after. The reply is
	/// encrypted unless the game reads it as plain text or the client has no key yet.</summary>
	string Reply(string path, string text)
	{
		bool plainRequest = text.TrimStart().StartsWith("{") || text.Trim().Length == 0;
		JsonObject root;
		try
		{
			string json = plainRequest ? text : Decrypt(text.Trim());
			root = (json.Trim().Length == 0 ? new JsonObject() : JsonNode.Parse(json)) as JsonObject;
		}
		catch (Exception)
		{
			Console.WriteLine(path + " SVC_9000");
			return Fail("SVC_9000").ToJsonString();
		}
		JsonObject body = root ?? new JsonObject();
		if (body.Count == 1)
		{
			foreach (KeyValuePair<string, JsonNode> pair in body)
			{
				if (pair.Value is JsonObject wrapped)
				{
					body = wrapped;
				}
			}
		}
		JsonObject answer;
		lock (m_Lock)
		{
			answer = Dispatch(path, new Request(body));
		}
		if (answer["success"] == null)
		{
			answer["success"] = true;
		}
		// One line a request: its path, and the error code where it is refused.
		Console.WriteLine(answer["errorCode"] == null ? path : path + " " + answer["errorCode"]);
		string replyText = answer.ToJsonString();
		if (plainRequest || s_PlainReplies.Contains(path))
		{
			return replyText;
		}
		return Encrypt(replyText);
	}

	JsonObject Dispatch(string path, Request request)
	{
		if (!m_Routes.TryGetValue(path, out Func<Request, JsonObject> handler))
		{
			return Fail("SVC_9000");
		}
		// Every path but these acts for the account of the request's accountSeq and token.
		m_AccountsBySeq.TryGetValue(request.Long("accountSeq"), out request.account);
		if (!s_NoAccount.Contains(path) && (request.account == null || request.Long("token") != request.account.token))
		{
			return Fail("SVC_9000");
		}
		try
		{
			return handler(request);
		}
		catch (Exception e)
		{
			Console.WriteLine("[GameServer] " + path + ": " + e);
			return Fail("SVC_9000");
		}
	}

	string TakeLog(string form)
	{
		foreach (string field in form.Split('&'))
		{
			int eq = field.IndexOf('=');
			if (eq > 0 && Uri.UnescapeDataString(field.Substring(0, eq)) == "body")
			{
				lock (m_Lock)
				{
					m_GameLogs.Add(Uri.UnescapeDataString(field.Substring(eq + 1).Replace('+', ' ')));
				}
			}
		}
		return "OK";
	}

	/// <summary>The web views the game opens with "?infoReq=/" and an encrypted request: a small page
	/// that shows what was asked.</summary>
	static string WebPage(string path, string query)
	{
		string asked = string.Empty;
		int at = query.IndexOf("=/");
		if (at >= 0)
		{
			try
			{
				asked = Decrypt(query.Substring(at + 2));
			}
			catch (Exception)
			{
			}
		}
		return "<html><body><p>" + WebUtility.HtmlEncode(path) + "</p><p>" + WebUtility.HtmlEncode(asked) + "</p></body></html>";
	}

	static JsonObject Fail(string errorCode)
	{
		return new JsonObject { ["success"] = false, ["errorCode"] = errorCode };
	}

	static System.Security.Cryptography.Aes Cipher()
	{
		System.Security.Cryptography.Aes aes = System.Security.Cryptography.Aes.Create();
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		aes.Key = Encoding.UTF8.GetBytes(CryptoKey);
		aes.IV = Encoding.UTF8.GetBytes(InitialVector);
		return aes;
	}

	public static string Encrypt(string plain)
	{
		byte[] data = Encoding.UTF8.GetBytes(plain);
		using (System.Security.Cryptography.Aes aes = Cipher())
		{
			return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
		}
	}

	public static string Decrypt(string cipherText)
	{
		byte[] data = Convert.FromBase64String(cipherText);
		using (System.Security.Cryptography.Aes aes = Cipher())
		{
			return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
		}
	}

	/// <summary>The fields of one request's wrapper object, read leniently: a number may come as text.</summary>
	sealed class Request
	{
		public readonly JsonObject body;
		public Account account;

		public Request(JsonObject body)
		{
			this.body = body;
		}

		public long Long(string key)
		{
			JsonNode node = body[key];
			if (node is JsonValue value)
			{
				if (value.TryGetValue(out long l))
				{
					return l;
				}
				if (value.TryGetValue(out double d))
				{
					return (long)d;
				}
				if (value.TryGetValue(out string s) && long.TryParse(s, out l))
				{
					return l;
				}
				if (value.TryGetValue(out bool b))
				{
					return b ? 1 : 0;
				}
			}
			return 0;
		}

		public int Int(string key)
		{
			return (int)Long(key);
		}

		public bool Bool(string key)
		{
			JsonNode node = body[key];
			if (node is JsonValue value && value.TryGetValue(out bool b))
			{
				return b;
			}
			return Long(key) != 0 || Str(key) == "Y" || Str(key) == "true";
		}

		public string Str(string key)
		{
			JsonNode node = body[key];
			if (node is JsonValue value)
			{
				return value.TryGetValue(out string s) ? s : value.ToJsonString();
			}
			return string.Empty;
		}

		public List<JsonNode> Array(string key)
		{
			List<JsonNode> list = new List<JsonNode>();
			if (body[key] is JsonArray array)
			{
				foreach (JsonNode n in array)
				{
					list.Add(n);
				}
			}
			return list;
		}
	}
}
