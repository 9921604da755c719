// Stand-in for Unity's WWW, Caching and AssetBundle (UnityEngine): a real HttpClient request in the background
// (15 s timeout; to EngineHost.WebRoot when the host sets one) that coroutines wait on through isDone; while one
// is pending each frame lasts its real length, as in Unity; a download cache in a folder under the temp dir, for
// bundles only (other data is an error); a bundle gives no objects (its contents cannot be read outside Unity), and
// as in Unity a bundle stays loaded until it is unloaded: the same one cannot be loaded twice.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWW : IDisposable {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
		static readonly List<Task> pending = new List<Task>();
		readonly string m_Url;
		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		volatile bool done;
		byte[] m_Bytes;
		string m_Error;
		AssetBundle m_Bundle;

		public WWW(string url) : this(url, null, null) { }
		// A POST when postData is given, else a GET; headers are name/value pairs.
		public WWW(string url, byte[] postData, Hashtable headers) {
			m_Url = url;
			Track(Task.Run(() => Fetch(postData, headers, null)));
		}
		WWW(string url, string cacheFile) {
			m_Url = url;
			Track(Task.Run(() => Fetch(null, null, cacheFile)));
		}

		static void Track(Task request) { lock (pending) pending.Add(request); }

		// Host hook, not Unity's API: the engine calls it at each frame's start, which waits up to the frame's real
		// length for the pending requests, so an answer from this machine comes within the frames that follow.
		internal static void AwaitPending(float seconds) {
			Task[] requests;
			lock (pending) { pending.RemoveAll(t => t.IsCompleted); requests = pending.ToArray(); }
			if (requests.Length > 0) Task.WaitAll(requests, TimeSpan.FromSeconds(seconds));
		}

		// From the cache when this url and version were downloaded before, else downloaded and cached.
		// The crc is not checked: the bundle format is Unity's own.
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url, Caching.PathFor(url, version)); }

		async Task Fetch(byte[] postData, Hashtable headers, string cacheFile) {
			try {
				if (cacheFile != null && File.Exists(cacheFile)) {
					m_Bytes = File.ReadAllBytes(cacheFile);
					return;
				}
				Uri uri = new Uri(m_Url);
				if (!uri.IsFile && !string.IsNullOrEmpty(EngineHost.WebRoot)) uri = new Uri(new Uri(EngineHost.WebRoot), uri.Host + uri.AbsolutePath);
				if (uri.IsFile) {
					m_Bytes = File.ReadAllBytes(uri.LocalPath);
				} else {
					HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, uri);
					if (postData != null) request.Content = new ByteArrayContent(postData);
					if (headers != null)
						foreach (DictionaryEntry h in headers) {
							string key = h.Key.ToString(), value = h.Value != null ? h.Value.ToString() : "";
							if (request.Content != null && key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase)) request.Content.Headers.TryAddWithoutValidation(key, value);
							else request.Headers.TryAddWithoutValidation(key, value);
						}
					using (HttpResponseMessage response = await client.SendAsync(request, cancel.Token)) {
						m_Bytes = await response.Content.ReadAsByteArrayAsync();
						if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				if (m_Error == null && cacheFile != null && !AssetBundle.IsBundle(m_Bytes)) m_Error = "The data at " + m_Url + " is not an asset bundle";
				if (m_Error == null && cacheFile != null) {
					Directory.CreateDirectory(Path.GetDirectoryName(cacheFile));
					File.WriteAllBytes(cacheFile, m_Bytes);
				}
			} catch (Exception e) {
				m_Error = e is TaskCanceledException && !cancel.IsCancellationRequested ? "Request timeout" : e.Message;
			} finally {
				done = true;
			}
		}

		public string url { get { return m_Url; } }
		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1f : 0f; } }
		public string error { get { return done ? m_Error : null; } }
		public byte[] bytes { get { return done && m_Bytes != null ? m_Bytes : new byte[0]; } }
		public string text {
			get {
				byte[] b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}
		// A bundle when the download is one (Unity's "UnityWeb"/"UnityRaw"/"UnityFS" header), else null; null with an
		// error logged while the bundle from the same url is still loaded.
		public AssetBundle assetBundle {
			get {
				if (m_Bundle == null && done && m_Error == null && AssetBundle.IsBundle(m_Bytes)) {
					if (!AssetBundle.loaded.Add(m_Url)) {
						Debug.LogError("The AssetBundle '" + m_Url + "' can't be loaded because another AssetBundle with the same files is already loaded.");
						return null;
					}
					m_Bundle = new AssetBundle(m_Url);
				}
				return m_Bundle;
			}
		}

		public void Dispose() { cancel.Cancel(); m_Bytes = null; }
	}

	public static class Caching {
		internal static string Folder { get { return Path.Combine(Path.GetTempPath(), "UnityStandInCache"); } }
		internal static string PathFor(string url, int version) {
			string hash = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(url)));
			return Path.Combine(Folder, hash.Substring(0, 32) + "_" + version);
		}

		public static bool ready { get { return true; } }
		public static bool IsVersionCached(string url, int version) { return File.Exists(PathFor(url, version)); }
		public static bool CleanCache() {
			try {
				if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
				return true;
			} catch (IOException) {
				return false;
			}
		}
	}

	public class AssetBundle : Object {
		internal static readonly HashSet<string> loaded = new HashSet<string>();
		readonly string url;
		internal AssetBundle(string url) { this.url = url; }
		internal static bool IsBundle(byte[] b) {
			if (b == null || b.Length < 8) return false;
			string head = Encoding.ASCII.GetString(b, 0, 8);
			return head == "UnityWeb" || head == "UnityRaw" || head.StartsWith("UnityFS");
		}

		// Unity's serialized assets cannot be read here: a bundle gives no objects.
		public Object[] LoadAll() { return new Object[0]; }
		public void Unload(bool unloadAllLoadedObjects) { loaded.Remove(url); }
	}
}
