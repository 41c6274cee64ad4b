// Stand-in for the Unity engine's WWW: real HTTP to the URL given, run in the background while frames go
// on. Caching keeps what LoadFromCacheOrDownload fetched in files under EngineHost.DataPath, so a
// later start finds it; an AssetBundle is a zip of named assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		// A connection idle for 10 seconds is dropped before the server drops it (15 seconds on this
		// platform), so a request is never written to a connection the server is closing.
		static readonly HttpClient s_Client = new HttpClient(new SocketsHttpHandler { PooledConnectionIdleTimeout = TimeSpan.FromSeconds(10) })
		{
			Timeout = TimeSpan.FromSeconds(60)
		};

		readonly Task m_Task;
		readonly string m_CacheKey;
		byte[] m_Bytes;
		string m_Error;
		AssetBundle m_Bundle;
		readonly Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, null, null) { }

		public WWW(string url, byte[] postData) : this(url, postData, null, null) { }

		public WWW(string url, byte[] postData, Hashtable headers) : this(url, postData, headers, null) { }

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers, null) { }

		WWW(string url, byte[] postData, Hashtable headers, string cacheKey)
		{
			this.url = url;
			m_CacheKey = cacheKey;
			string cached = cacheKey == null ? null : Caching.FilePath(cacheKey);
			if (cached != null && File.Exists(cached))
			{
				m_Bytes = File.ReadAllBytes(cached);
				m_Task = Task.CompletedTask;
				return;
			}
			m_Task = Fetch(url, postData, headers);
		}

		async Task Fetch(string url, byte[] postData, Hashtable headers)
		{
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
					request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers != null)
				{
					foreach (DictionaryEntry h in headers)
					{
						string key = h.Key.ToString();
						if (request.Content != null && key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
						{
							request.Content.Headers.Remove(key);
							request.Content.Headers.TryAddWithoutValidation(key, h.Value?.ToString());
						}
						else
						{
							request.Headers.TryAddWithoutValidation(key, h.Value?.ToString());
						}
					}
				}
				using HttpResponseMessage response = await s_Client.SendAsync(request).ConfigureAwait(false);
				byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers)
				{
					m_ResponseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
				}
				if (!response.IsSuccessStatusCode)
				{
					m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				m_Bytes = body;
				if (m_Error == null && m_CacheKey != null)
				{
					Directory.CreateDirectory(Caching.Folder);
					File.WriteAllBytes(Caching.FilePath(m_CacheKey), body);
				}
			}
			catch (Exception e)
			{
				m_Error = e.InnerException?.Message ?? e.Message;
				m_Bytes = new byte[0];
			}
		}

		void Wait()
		{
			try
			{
				m_Task.Wait();
			}
			catch (AggregateException)
			{
			}
		}

		public string url { get; }
		public bool isDone => m_Task.IsCompleted;
		public float progress => isDone ? 1f : 0f;
		public int bytesDownloaded => isDone && m_Bytes != null ? m_Bytes.Length : 0;

		public string error
		{
			get
			{
				Wait();
				return m_Error;
			}
		}

		public byte[] bytes
		{
			get
			{
				Wait();
				return m_Bytes ?? new byte[0];
			}
		}

		public string text => Encoding.UTF8.GetString(bytes);

		public Dictionary<string, string> responseHeaders
		{
			get
			{
				Wait();
				return m_ResponseHeaders;
			}
		}

		public Texture texture => new Texture { name = url };

		public AssetBundle assetBundle
		{
			get
			{
				if (m_Bundle == null && error == null)
				{
					m_Bundle = AssetBundle.FromBytes(url, bytes);
				}
				return m_Bundle;
			}
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url, null, null, url + "#" + version);

		public static string EscapeURL(string s) => Uri.EscapeDataString(s);

		public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s);

		public void Dispose() { }
	}

	public sealed class WWWForm
	{
		readonly StringBuilder m_Data = new StringBuilder();

		public void AddField(string fieldName, string value)
		{
			if (m_Data.Length > 0)
			{
				m_Data.Append('&');
			}
			m_Data.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? string.Empty));
		}

		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());

		public Hashtable headers => new Hashtable { { "Content-Type", "application/x-www-form-urlencoded" } };

		public byte[] data => Encoding.UTF8.GetBytes(m_Data.ToString());
	}

	public static class Caching
	{
		// One file a download, named by its address and version.
		internal static string Folder => Path.Combine(EngineHost.DataPath, "Cache");
		internal static string FilePath(string key) => Path.Combine(Folder, Uri.EscapeDataString(key));

		public static bool IsVersionCached(string url, int version) => File.Exists(FilePath(url + "#" + version));

		public static bool CleanCache()
		{
			if (Directory.Exists(Folder))
			{
				Directory.Delete(Folder, true);
			}
			return true;
		}

		public static bool ready => true;
	}

	public sealed class AssetBundle : Object
	{
		readonly Dictionary<string, byte[]> m_Assets = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
		readonly List<string> m_Order = new List<string>();
		// A ".prefab" entry is a prefab in the same plain JSON as a prefab file under Resources.
		readonly Dictionary<string, GameObject> m_Prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
		readonly HashSet<string> m_PrefabNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		internal static AssetBundle FromBytes(string name, byte[] bytes)
		{
			AssetBundle bundle = new AssetBundle { name = name };
			try
			{
				using ZipArchive zip = new ZipArchive(new MemoryStream(bytes), ZipArchiveMode.Read);
				foreach (ZipArchiveEntry e in zip.Entries)
				{
					using MemoryStream ms = new MemoryStream();
					using (Stream s = e.Open())
					{
						s.CopyTo(ms);
					}
					string key = Path.GetFileNameWithoutExtension(e.Name);
					bundle.m_Assets[key] = ms.ToArray();
					if (Path.GetExtension(e.Name) == ".prefab")
					{
						bundle.m_PrefabNames.Add(key);
					}
					bundle.m_Order.Add(key);
				}
			}
			catch (InvalidDataException)
			{
				Debug.LogError("The asset bundle '" + name + "' can't be loaded because it is not a bundle.");
				return null;
			}
			return bundle;
		}

		public Object mainAsset => m_Order.Count > 0 ? Load(m_Order[0]) : null;

		public bool Contains(string name) => m_Assets.ContainsKey(name);

		public Object Load(string name) => Load(name, typeof(Object));

		public Object Load(string name, Type type)
		{
			if (!m_Assets.TryGetValue(name, out byte[] data))
			{
				return null;
			}
			if (type == typeof(Object) || type == typeof(TextAsset))
			{
				return new TextAsset(name, data);
			}
			if (type == typeof(GameObject) && m_PrefabNames.Contains(name))
			{
				if (!m_Prefabs.TryGetValue(name, out GameObject prefab))
				{
					prefab = Serialization.BuildPrefab(name, System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF'));
					m_Prefabs[name] = prefab;
				}
				return prefab;
			}
			return null;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			m_Assets.Clear();
			m_Order.Clear();
		}
	}
}
