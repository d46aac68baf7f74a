// Stands in for the Unity ad service: a shown ad "runs" at once and reports how the view ended.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		static bool initialized;

		/// <summary>Host: how the next view ends (then back to Finished).</summary>
		public static ShowResult NextResult = ShowResult.Finished;

		public static void Initialize (string gameId) {
			initialized = true;
		}

		public static bool IsReady (string placementId) {
			return initialized;
		}

		public static void Show (string placementId) {
			Show (placementId, null);
		}

		public static void Show (string placementId, ShowOptions options) {
			ShowResult result = ShowResult.Failed;
			if (initialized) {
				result = NextResult;
				NextResult = ShowResult.Finished;
			}
			Console.WriteLine ("Ad \"" + placementId + "\" ran: " + result);
			if (options != null && options.resultCallback != null) {
				options.resultCallback (result);
			}
		}

		/// <summary>Host: not initialised, next view Finished.</summary>
		public static void Reset () {
			initialized = false;
			NextResult = ShowResult.Finished;
		}
	}
}
