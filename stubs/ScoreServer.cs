// Stands in for the game's score server: player records kept in memory (and in RecordsFile where the host names one),
// served over HTTP on 127.0.0.1.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace Stubs {

	/// <summary>GET/PUT /players/{id} (404 when unknown), GET /highscore (the record with the best "highscore"; 404 when none).</summary>
	public class ScoreServer {
		HttpListener listener;

		/// <summary>Like "http://127.0.0.1:PORT/".</summary>
		public string Url { get; private set; }

		/// <summary>id -> record JSON.</summary>
		public ConcurrentDictionary<string, string> Records { get; } = new ConcurrentDictionary<string, string> ();

		/// <summary>Where the records are kept between starts: read at Start, written at each PUT; null keeps them in memory only.</summary>
		public string RecordsFile { get; set; }

		public void Start () {
			if (RecordsFile != null && File.Exists (RecordsFile)) {
				foreach (KeyValuePair<string, string> r in JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (RecordsFile))) Records [r.Key] = r.Value;
			}
			TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
			probe.Start ();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop ();
			Url = "http://127.0.0.1:" + port + "/";
			listener = new HttpListener ();
			listener.Prefixes.Add (Url);
			listener.Start ();
			new Thread (Serve) { IsBackground = true }.Start ();
		}

		public void Stop () {
			if (listener != null) listener.Close ();
			listener = null;
		}

		void Serve () {
			HttpListener l = listener;
			while (true) {
				HttpListenerContext ctx;
				try { ctx = l.GetContext (); } catch (Exception) { return; }
				try { Handle (ctx); } catch (Exception) { }
			}
		}

		void Handle (HttpListenerContext ctx) {
			string path = ctx.Request.Url.AbsolutePath, method = ctx.Request.HttpMethod, body = null;
			int status = 404;
			if (path.StartsWith ("/players/") && method == "PUT") {
				using (StreamReader reader = new StreamReader (ctx.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd ();
				Records [Uri.UnescapeDataString (path.Substring (9))] = body;
				if (RecordsFile != null) File.WriteAllText (RecordsFile, JsonSerializer.Serialize (Records));
				status = 200;
			} else if (path.StartsWith ("/players/") && method == "GET") {
				if (Records.TryGetValue (Uri.UnescapeDataString (path.Substring (9)), out body)) status = 200;
			} else if (path == "/highscore" && method == "GET") {
				body = Best ();
				if (body != null) status = 200;
			}
			byte[] bytes = Encoding.UTF8.GetBytes (body ?? "");
			ctx.Response.StatusCode = status;
			ctx.Response.ContentType = "application/json";
			ctx.Response.ContentLength64 = bytes.Length;
			ctx.Response.OutputStream.Write (bytes, 0, bytes.Length);
			ctx.Response.Close ();
		}

		string Best () {
			string best = null;
			double bestScore = double.MinValue;
			foreach (string record in Records.Values) {
				try {
					using (JsonDocument doc = JsonDocument.Parse (record)) {
						if (doc.RootElement.ValueKind == JsonValueKind.Object && doc.RootElement.TryGetProperty ("highscore", out JsonElement h)
							&& h.ValueKind == JsonValueKind.Number && h.GetDouble () > bestScore) {
							bestScore = h.GetDouble ();
							best = record;
						}
					}
				} catch (JsonException) { }
			}
			return best;
		}
	}
}
