// Stand-in for UnityEngine.WWW and WWWForm (the engine is not available here): real HTTP on this machine only.
// Host names listed in GAME_HOSTS ("host[:port]=127.0.0.1:port;…") are sent to the mapped local address over http;
// 127.0.0.1/localhost go as they are; any other host fails with the error "no network".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		/// <summary>
		/// Requests here fail after 15 seconds with the error "Request timeout", while Unity's WWW
		/// has no timeout of its own.
		/// </summary>
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
		volatile bool m_Done;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();

		public WWW(string url) : this(url, (byte[])null, null) { }
		public WWW(string url, WWWForm form) : this(url, form?.data, form?.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			string target = StandIn.Net.Rewrite(url, out string error);
			if (target == null) { Finish(null, error, null); return; }
			var request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, target);
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
				string ct = headers != null && headers.TryGetValue("Content-Type", out string c) ? c : "application/x-www-form-urlencoded";
				request.Content.Headers.TryAddWithoutValidation("Content-Type", ct);
			}
			if (headers != null)
				foreach (var h in headers.Where(h => h.Key != "Content-Type")) request.Headers.TryAddWithoutValidation(h.Key, h.Value);
			System.Threading.Tasks.Task.Run(async () =>
			{
				try
				{
					using HttpResponseMessage resp = await s_Client.SendAsync(request);
					byte[] body = await resp.Content.ReadAsByteArrayAsync();
					var hs = resp.Headers.Concat(resp.Content.Headers).ToDictionary(h => h.Key.ToUpperInvariant(), h => string.Join(", ", h.Value));
					hs["STATUS"] = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
					Finish(body, resp.IsSuccessStatusCode ? null : (int)resp.StatusCode + " " + resp.ReasonPhrase, hs);
				}
				catch (Exception e) { Finish(null, e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host (" + e.Message + ")", null); }
			});
		}
		void Finish(byte[] body, string error, Dictionary<string, string> headers)
		{
			m_Bytes = body ?? new byte[0];
			m_Error = error;
			if (headers != null) m_ResponseHeaders = headers;
			m_Done = true;
		}

		public string url { get; }
		public bool isDone => m_Done;
		public override bool keepWaiting => !m_Done;
		public string error => m_Done ? m_Error : null;
		public byte[] bytes => m_Done ? m_Bytes : new byte[0];
		public string text => m_Done ? Encoding.UTF8.GetString(m_Bytes) : "";
		public void LoadImageIntoTexture(Texture2D tex) { if (tex != null) tex.LoadImage(bytes); }
		/// <summary>
		/// Dispose does nothing here, so a request already sent keeps running, while Unity's
		/// Dispose aborts the request and frees it.
		/// </summary>
		public void Dispose() { }
	}

	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) => m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
		public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", m_Fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
		public Dictionary<string, string> headers => new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
	}
}

namespace UnityEngine.StandIn
{
	// The GAME_HOSTS rewrite, for every stand-in that does HTTP.
	public static class Net
	{
		// The URL to request instead of url, or null with an error when it would leave this machine.
		public static string Rewrite(string url, out string error)
		{
			error = null;
			if (!Uri.TryCreate(url, UriKind.Absolute, out Uri u) || (u.Scheme != "http" && u.Scheme != "https")) { error = "malformed URL"; return null; }
			string map = Environment.GetEnvironmentVariable("GAME_HOSTS") ?? "";
			foreach (string entry in map.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
			{
				int eq = entry.IndexOf('=');
				if (eq <= 0) continue;
				string from = entry.Substring(0, eq).Trim().ToLowerInvariant(), to = entry.Substring(eq + 1).Trim();
				bool match = from.Contains(':') ? from == u.Host.ToLowerInvariant() + ":" + u.Port : from == u.Host.ToLowerInvariant();
				if (match) return "http://" + to + u.PathAndQuery;
			}
			if (u.IsLoopback) return url;
			error = "no network";
			return null;
		}
	}
}
