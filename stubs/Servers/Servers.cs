// Stand-in for the web servers the code names (promo codes and cross promotion, the game server, the data-model checker): small HTTP servers on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIn
{
	// StartAll() starts three servers on free 127.0.0.1 ports (once; later calls do nothing) and points GAME_HOSTS at them:
	//   promo.example        POST /api/claimV2/ (form uuid, reward) -> the claimed code's reward; GET /api/game/ -> cross-promoted games;
	//                        GET /media/… -> a small PNG
	//   game-server.example  GET …/{player}/{code} -> BaseResponse / SuccessCodeResponse JSON
	//   localhost:8080       GET /config.json -> where this version's data model is; GET /datamodel.json -> Resources/metadata/theClaw.json
	// Codes come from Servers/promo_codes.json and the games from Servers/cross_promotion.json next to the program;
	// claims are kept in servers/claims.json under the data folder (GAME_DATA_DIR), read back at start and written on each
	// new claim. StopAll() stops the servers and removes their GAME_HOSTS entries.
	public static class Servers
	{
		struct Reply { public int status; public string type; public byte[] body; }

		static readonly object s_Gate = new object();
		static readonly List<HttpListener> s_Listeners = new List<HttpListener>();
		static Dictionary<string, string> s_Claims = new Dictionary<string, string>();   // "uuid code" -> created
		static readonly string[] s_Hosts = { "promo.example", "game-server.example", "localhost:8080" };

		static string DataDir => Path.Combine(AppContext.BaseDirectory, "Servers");
		static string ClaimsFile => Path.Combine(Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "", "servers", "claims.json");

		public static void StartAll()
		{
			lock (s_Gate)
			{
				if (s_Listeners.Count > 0) return;
				s_Claims = File.Exists(ClaimsFile) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(ClaimsFile)) : new Dictionary<string, string>();
				int[] ports = { Start(Promo), Start(GameServer), Start(DataModel) };
				SetHosts(s_Hosts.Select((h, i) => h + "=127.0.0.1:" + ports[i]));
			}
		}

		public static void StopAll()
		{
			lock (s_Gate)
			{
				foreach (HttpListener l in s_Listeners) l.Close();
				s_Listeners.Clear();
				SetHosts(Enumerable.Empty<string>());
			}
		}

		// Keeps GAME_HOSTS entries for other hosts, replaces those of these servers.
		static void SetHosts(IEnumerable<string> entries)
		{
			var kept = (Environment.GetEnvironmentVariable("GAME_HOSTS") ?? "").Split(';')
				.Where(e => e.Contains('=') && !s_Hosts.Contains(e.Substring(0, e.IndexOf('=')).Trim()));
			Environment.SetEnvironmentVariable("GAME_HOSTS", string.Join(";", kept.Concat(entries)));
		}

		static int Start(Func<HttpListenerRequest, Reply> handler)
		{
			while (true)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				int port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				var listener = new HttpListener();
				listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
				try { listener.Start(); }
				catch (HttpListenerException) { continue; }
				s_Listeners.Add(listener);
				_ = Serve(listener, handler);
				return port;
			}
		}

		static async System.Threading.Tasks.Task Serve(HttpListener listener, Func<HttpListenerRequest, Reply> handler)
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = await listener.GetContextAsync(); }
				catch (Exception) { return; }
				Reply r;
				try { r = handler(ctx.Request); }
				catch (Exception e) { r = Json(500, new { error = e.Message }); }
				try
				{
					ctx.Response.StatusCode = r.status;
					ctx.Response.ContentType = r.type;
					ctx.Response.ContentLength64 = r.body.Length;
					ctx.Response.OutputStream.Write(r.body, 0, r.body.Length);
					ctx.Response.Close();
				}
				catch (Exception) { }
			}
		}

		static Reply Json(int status, object value) => Text(status, "application/json", JsonConvert.SerializeObject(value));
		static Reply Text(int status, string type, string text) => new Reply { status = status, type = type, body = Encoding.UTF8.GetBytes(text) };
		static Reply NotFound() => Json(404, new { error = "not found" });
		static JObject Codes() => JObject.Parse(File.ReadAllText(Path.Combine(DataDir, "promo_codes.json")));

		static Reply Promo(HttpListenerRequest req)
		{
			string path = req.Url.AbsolutePath;
			if (path.StartsWith("/api/claimV2") && req.HttpMethod == "POST") return Claim(ReadForm(req));
			if (path.StartsWith("/api/game")) return Text(200, "application/json", File.ReadAllText(Path.Combine(DataDir, "cross_promotion.json")));
			if (path.StartsWith("/media/")) return new Reply { status = 200, type = "image/png", body = File.ReadAllBytes(Path.Combine(DataDir, "promo_image.png")) };
			return NotFound();
		}

		// A known code pays its bundles once per device; again for the same device it answers "already claimed"
		// with no bundles; an unknown code is a 404.
		static Reply Claim(Dictionary<string, string> form)
		{
			JObject codes = Codes();
			string code = (form.GetValueOrDefault("reward") ?? "").ToLowerInvariant().Replace(" ", "");
			string uuid = form.GetValueOrDefault("uuid") ?? "";
			if (!(codes["codes"]?[code] is JObject entry)) return Json(404, new { status = "not_found", reply = "Unknown code" });
			string game = (string)codes["game"], key = uuid + " " + code, created;
			lock (s_Gate)
			{
				if (s_Claims.TryGetValue(key, out created))
					return Json(200, new { slug = code, game, token = "", status = "already_claimed", created, reply = "Code already claimed", bundles = new object[0] });
				created = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
				s_Claims[key] = created;
				SaveClaims();
			}
			return Json(200, new { slug = code, game, token = Guid.NewGuid().ToString("N"), status = "claimed", created, reply = (string)entry["reply"], bundles = entry["bundles"] });
		}

		static void SaveClaims()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(ClaimsFile));
			File.WriteAllText(ClaimsFile, JsonConvert.SerializeObject(s_Claims));
		}

		static Dictionary<string, string> ReadForm(HttpListenerRequest req)
		{
			string body;
			using (var reader = new StreamReader(req.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
			var form = new Dictionary<string, string>();
			foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int i = pair.IndexOf('=');
				string k = i < 0 ? pair : pair.Substring(0, i), v = i < 0 ? "" : pair.Substring(i + 1);
				form[WebUtility.UrlDecode(k)] = WebUtility.UrlDecode(v);
			}
			return form;
		}

		// The game server: the last path segment is the passcode, the one before it the player.
		static Reply GameServer(HttpListenerRequest req)
		{
			string[] parts = req.Url.AbsolutePath.Split('/');
			string code = WebUtility.UrlDecode(parts[parts.Length - 1]);
			string player = parts.Length > 1 ? parts[parts.Length - 2] : "";
			long date = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			JObject passcodes = (JObject)Codes()["passcodes"];
			if (!(passcodes.Properties().FirstOrDefault(p => string.Equals(p.Name, code, StringComparison.OrdinalIgnoreCase))?.Value is JObject reward))
				return Json(200, new { date, success = false, responseCode = 404 });
			lock (s_Gate)
			{
				string key = "passcode " + player + " " + code.ToUpperInvariant();
				if (s_Claims.ContainsKey(key)) return Json(200, new { date, success = false, responseCode = 409 });
				s_Claims[key] = date.ToString();
				SaveClaims();
			}
			return Json(200, new { date, success = true, responseCode = 200, response = reward });
		}

		static Reply DataModel(HttpListenerRequest req)
		{
			string path = req.Url.AbsolutePath;
			if (path == "/config.json")
			{
				var versions = new JObject { [UnityEngine.Application.version] = new JObject { ["android"] = new JObject { ["url"] = "http://localhost:8080/datamodel.json" } } };
				return Text(200, "application/json", new JObject { ["versions"] = versions }.ToString(Formatting.None));
			}
			if (path == "/datamodel.json")
			{
				string resources = Environment.GetEnvironmentVariable("GAME_RESOURCES_DIR");
				if (string.IsNullOrEmpty(resources)) resources = Path.Combine(AppContext.BaseDirectory, "Resources");
				return Text(200, "application/json", File.ReadAllText(Path.Combine(resources, "metadata", "theClaw.json")));
			}
			return NotFound();
		}
	}
}
