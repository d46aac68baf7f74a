// Stands in for the Facebook sign-in SDK: one host-given user, a first-name graph query and JSON parsing.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity {

	public delegate void InitDelegate ();
	public delegate void HideUnityDelegate (bool isUnityShown);
	public delegate void FacebookDelegate<T> (T result) where T : IResult;

	public enum HttpMethod { GET }

	public interface IResult { string RawResult { get; } }
	public interface ILoginResult : IResult { }
	public interface IGraphResult : IResult { }
	public interface IAccessTokenRefreshResult : IResult { }

	class Result : ILoginResult, IGraphResult, IAccessTokenRefreshResult {
		public string RawResult { get; private set; }
		public Result (string raw) { RawResult = raw; }
	}

	public class AccessToken {
		public string UserId { get; private set; }
		public IEnumerable<string> Permissions { get; private set; }
		public static AccessToken CurrentAccessToken { get; internal set; }

		internal AccessToken (string userId, IEnumerable<string> permissions) {
			UserId = userId;
			Permissions = permissions.ToList ();
		}
	}

	public static class FB {
		static string userId, firstName;

		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		/// <summary>Answers on a later frame, as the SDK does, once the scripts have started.</summary>
		public static void Init (InitDelegate onInitComplete, HideUnityDelegate onHideUnity) {
			Engine.RunLater (() => onInitComplete ());
		}

		/// <summary>Logs in the host's user with the asked permissions; with no user the login is cancelled.</summary>
		public static void LogInWithReadPermissions (IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) {
			string raw = "{\"cancelled\":true}";
			if (userId != null) {
				AccessToken.CurrentAccessToken = new AccessToken (userId, permissions);
				raw = JsonSerializer.Serialize (new Dictionary<string, object> { { "user_id", userId } });
			}
			if (callback != null) callback (new Result (raw));
		}

		public static void LogOut () {
			AccessToken.CurrentAccessToken = null;
		}

		/// <summary>Answers the graph query "/me?fields=first_name" for the logged-in user.</summary>
		public static void API (string query, HttpMethod method, FacebookDelegate<IGraphResult> callback) {
			string raw = "{\"error\":{\"message\":\"not logged in\"}}";
			if (IsLoggedIn) {
				raw = JsonSerializer.Serialize (new Dictionary<string, string> { { "first_name", firstName }, { "id", AccessToken.CurrentAccessToken.UserId } });
			}
			if (callback != null) callback (new Result (raw));
		}

		public static class Mobile {
			public static void RefreshCurrentAccessToken (FacebookDelegate<IAccessTokenRefreshResult> callback) {
				if (callback != null) callback (new Result (IsLoggedIn ? "{}" : "{\"error\":{\"message\":\"not logged in\"}}"));
			}
		}

		/// <summary>Host: the user the next login logs in (id null: the login is cancelled); loggedIn: logged in already.</summary>
		public static void SetUser (string id, string firstName, bool loggedIn = false) {
			userId = id;
			FB.firstName = firstName;
			AccessToken.CurrentAccessToken = loggedIn && id != null ? new AccessToken (id, new[] { "public_profile" }) : null;
		}

		/// <summary>Host: no user, logged out.</summary>
		public static void Reset () {
			userId = null;
			firstName = null;
			AccessToken.CurrentAccessToken = null;
		}
	}
}

namespace Facebook {

	// Reached as MiniJSON.Json from scripts that say "using Facebook;".
	public static class MiniJSON {
		public static class Json {
			/// <summary>A JSON object as plain values (string, long, double, bool, List, Dictionary); null when not an object.</summary>
			public static Dictionary<string, object> Deserialize (string json) {
				if (json == null) return null;
				try {
					using (JsonDocument doc = JsonDocument.Parse (json)) {
						return Convert (doc.RootElement) as Dictionary<string, object>;
					}
				} catch (JsonException) {
					return null;
				}
			}

			static object Convert (JsonElement e) {
				switch (e.ValueKind) {
				case JsonValueKind.Object: return e.EnumerateObject ().ToDictionary (p => p.Name, p => Convert (p.Value));
				case JsonValueKind.Array: return e.EnumerateArray ().Select (Convert).ToList ();
				case JsonValueKind.String: return e.GetString ();
				case JsonValueKind.Number: return e.TryGetInt64 (out long l) ? (object)l : e.GetDouble ();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
				}
			}
		}
	}
}
