// The start: builds the scene, points the game at the score server stand-in and plays commands from standard input.
using System;
using System.Globalization;
using System.IO;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Advertisements;

public static class Program {

	public static void Main () {
		Engine.SetScreen (480, 800);
		Stubs.ScoreServer server = new Stubs.ScoreServer ();
		server.RecordsFile = Path.Combine (AppContext.BaseDirectory, "records.json");
		server.Start ();
		Engine.PrefsFile = Path.Combine (AppContext.BaseDirectory, "progress.prefs");
		Scene scene = Scene.Build ();
		scene.Player.serverUrl = server.Url;
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// A null separator splits on any whitespace, and empty entries are dropped, so runs of
			// spaces are fine. Blank lines and lines starting with "#" are skipped and print no
			// status.
			string[] w = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith ("#")) {
				continue;
			}
			// Only parse, index and argument failures count as a bad command: a missing word, an
			// unparsable number or an unknown name prints the message, and reading goes on. Any
			// other exception ends the run.
			try {
				Command (scene, w);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
				Console.WriteLine ("bad command: " + line.Trim ());
			}
			// The status is printed after every command that is not skipped, including a bad one.
			Console.WriteLine (Status (scene));
		}
		Engine.Run (0.1f); // a few more frames, as an app still plays while it closes: a sync under way reaches the server
		server.Stop ();
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same whatever the machine's locale.
	/// </summary>
	static float Number (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }

	static void Command (Scene scene, string[] w) {
		switch (w[0]) {
		case "tap":
			Engine.Tap (new Vector3 (Number (w[1]), Number (w[2]), 0));
			Engine.Frame ();
			break;
		case "swipe":
			// "left" moves -200 pixels and "right" +200; any other word throws, and the command is
			// reported as bad.
			Scene.SwipeBy (w[1] == "left" ? -200 : w[1] == "right" ? 200 : throw new ArgumentException ());
			break;
		case "click":
			Scene.Click (w[1]);
			break;
		case "icon":
			Scene.Click (scene.Icon (w[1], int.Parse (w[2])));
			break;
		case "back":
			Engine.Key (KeyCode.Escape);
			Engine.Frame ();
			break;
		case "wait":
			Engine.Run (Number (w[1]));
			break;
		case "fb":
			if (w[1] == "none") {
				FB.SetUser (null, null);
			} else {
				// This takes two words and an optional third; only the exact word "loggedin" turns
				// the flag on.
				FB.SetUser (w[1], w[2], w.Length > 3 && w[3] == "loggedin");
			}
			break;
		case "ad":
			// The result name is matched ignoring case; an unknown name throws ArgumentException.
			Advertisement.NextResult = (ShowResult)Enum.Parse (typeof (ShowResult), w[1], true);
			break;
		default:
			throw new ArgumentException ();
		}
	}

	static string Status (Scene s) {
		// The ball is reported in screen pixels, not world units.
		Vector3 p = s.Camera.WorldToScreenPoint (s.Ball.transform.position);
		return string.Format (CultureInfo.InvariantCulture, "score={0} high={1} points={2} bonus={3} ball=({4:F0},{5:F0}) open={6} url={7}",
			s.Ball.Score, CloudVariables.Highscore, s.GC.DecorationPoints, s.GC.BonusPoints, p.x, p.y, s.OpenPanels (), Engine.LastURL ?? "-");
	}
}
