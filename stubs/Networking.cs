// Stands in for Unity's UnityWebRequest and JsonUtility: one HttpClient and System.Text.Json.
using System;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine.Networking {

	public class DownloadHandler {
		public string text { get; internal set; }
	}

	/// <summary>Done when polled: the poll waits for the request (bounded by the client's 10 s timeout).</summary>
	public class UnityWebRequestAsyncOperation : AsyncOperation {
		readonly Task task;
		internal UnityWebRequestAsyncOperation (Task task) { this.task = task; }
		/// <summary>
		/// Unlike Unity, where isDone returns false until the response has arrived and never
		/// blocks, this property blocks the caller and always returns true.
		/// </summary>
		public override bool isDone { get { task.Wait (); return true; } }
	}

	public class UnityWebRequest : IDisposable {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (10) };
		readonly HttpRequestMessage message;
		Task task;

		public DownloadHandler downloadHandler { get; } = new DownloadHandler ();
		/// <summary>Null on success; set for network errors and HTTP status 400 and above.</summary>
		public string error { get; private set; }
		public long responseCode { get; private set; }

		UnityWebRequest (HttpMethod method, string url) { message = new HttpRequestMessage (method, url); }

		public static UnityWebRequest Get (string uri) {
			return new UnityWebRequest (HttpMethod.Get, uri);
		}

		public static UnityWebRequest Put (string uri, string bodyData) {
			UnityWebRequest r = new UnityWebRequest (HttpMethod.Put, uri);
			r.message.Content = new StringContent (bodyData, Encoding.UTF8, "application/json");
			return r;
		}

		public UnityWebRequestAsyncOperation SendWebRequest () {
			if (task == null) task = Send ();
			return new UnityWebRequestAsyncOperation (task);
		}

		async Task Send () {
			try {
				using (HttpResponseMessage response = await client.SendAsync (message).ConfigureAwait (false)) {
					responseCode = (long)response.StatusCode;
					downloadHandler.text = await response.Content.ReadAsStringAsync ().ConfigureAwait (false);
					if (responseCode >= 400) error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
				}
			} catch (Exception e) {
				error = e is TaskCanceledException ? "Request timeout" : e.Message;
			}
		}

		public void Dispose () {
			message.Dispose ();
		}
	}
}

namespace UnityEngine {

	/// <summary>Public fields to and from JSON.</summary>
	public static class JsonUtility {
		/// <summary>
		/// With IncludeFields, public fields are written and read, but so are public properties,
		/// unlike Unity's JsonUtility, which ignores properties.
		/// </summary>
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson (object obj) {
			return JsonSerializer.Serialize (obj, obj.GetType (), options);
		}

		public static T FromJson<T> (string json) {
			return JsonSerializer.Deserialize<T> (json, options);
		}
	}
}
