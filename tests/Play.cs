using System;
using Facebook.Unity;
using Stubs;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test plays the example's scene from a clean engine, against one score server stand-in.
public abstract class Play : IDisposable {
	protected static readonly ScoreServer Server = StartServer ();
	protected Scene S;

	static ScoreServer StartServer () {
		ScoreServer server = new ScoreServer ();
		server.Start ();
		return server;
	}

	protected Play () {
		Engine.Clear ();
		Advertisement.Reset ();
		FB.Reset ();
		Server.Records.Clear ();
		Engine.SetScreen (480, 800);
	}

	// Builds the scene and runs its first frames (Awake, Start, the sign-in answer).
	protected void Start (string prefsFile = null) {
		if (prefsFile != null) {
			Engine.PrefsFile = prefsFile;
		}
		S = Scene.Build ();
		S.Player.serverUrl = Server.Url;
		Engine.Run (0.05f);
	}

	protected static void Click (string name) { Scene.Click (name); }

	// An inventory string of the scene's 100 items with these unlocked.
	protected static string Unlocked (params int[] items) {
		char[] inv = new string ('0', 100).ToCharArray ();
		foreach (int i in items) {
			inv[i] = '1';
		}
		return new string (inv);
	}

	protected Vector3 BallPosition { get { return S.Ball.transform.position; } }

	// Waits (at most the given seconds) until the condition holds.
	protected static bool Until (Func<bool> condition, float seconds = 5) {
		for (int i = 0; i < seconds * 60 && !condition (); i++) {
			Engine.Frame ();
		}
		return condition ();
	}

	protected void TapAt (Vector3 world) {
		Engine.Tap (S.Camera.WorldToScreenPoint (world));
		Engine.Frame ();
	}

	// Taps a bumper under the falling ball and waits for the hit.
	protected void Hit () {
		int score = S.Ball.Score;
		Assert.True (Until (() => S.Ball.GetComponent<Rigidbody2D> ().velocity.y < -1));
		TapAt (BallPosition + new Vector3 (0, -0.6f, 0));
		Assert.True (Until (() => S.Ball.Score > score, 2));
	}

	protected void Round (int hits) {
		Click ("Play");
		for (int i = 0; i < hits; i++) {
			Hit ();
		}
		Assert.True (Until (() => !S.Ball.GameStarted, 8));
		Engine.Frame ();
	}

	protected static string Digits (string panel) {
		string shown = "";
		Transform t = GameObject.Find (panel).transform;
		for (int i = 0; i < t.childCount; i++) {
			shown += t.GetChild (i).GetComponent<UnityEngine.UI.Image> ().overrideSprite.name.Substring (5);
		}
		return shown;
	}

	public void Dispose () {
		Assert.Empty (Engine.Errors);
	}
}
