/*
 * Tests the play within a round. It covers scoring and saving to a prefs file, the bumper limit
 * and clearing, wrapping at the sides, the demo ball and scaling to the screen width. It also
 * covers using a life and switching off objects that fall below the background. Each case drives
 * the scene through Play's helpers and checks the ball, the game controller and the objects found
 * by name.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class RoundTests : Play {

	[Fact]
	public void ThreeHitsScoreAndAreSavedForTheNextStart () {
		// GetTempFileName creates the file, so it is deleted first; the first Start then has no
		// saved prefs, and the second reads back what the round saved.
		string prefs = Path.GetTempFileName ();
		File.Delete (prefs);
		Start (prefs);
		Round (3);
		Assert.Equal (3, S.Ball.Score);
		Assert.Equal (3, CloudVariables.Highscore);
		Assert.Equal (3, S.GC.DecorationPoints);
		Assert.True (S.Play.activeSelf);
		Assert.Equal ("3", Digits ("ScoreDigits"));
		Assert.Equal ("3", Digits ("BestDigits"));
		Assert.Equal (Color.cyan, S.RewardButton.GetComponent<UnityEngine.UI.Image> ().color);

		Engine.Clear ();
		Start (prefs);
		Assert.Equal (3, CloudVariables.Highscore);
		Assert.Equal (3, S.GC.DecorationPoints);
		File.Delete (prefs);
	}

	[Fact]
	public void TapsPlaceAtMostMaxBumpersBetweenHitsAndTheRoundsEndClearsThem () {
		Start ();
		Click ("Play");
		// The five taps at x = -2, -1.5, -1, -0.5 and 0 come with no hit between them, and only 3
		// bumpers are expected to be counted.
		for (int i = 0; i < 5; i++) {
			TapAt (new Vector3 (-2 + i * 0.5f, -4, 0));
		}
		Assert.Equal (3, S.GC.NumberOfBumpers);
		Assert.NotNull (GameObject.Find ("BumperA(Clone)") ?? GameObject.Find ("BumperB(Clone)"));
		Assert.True (Until (() => !S.Ball.GameStarted, 8));
		Engine.Frame ();
		Assert.Null (GameObject.Find ("BumperA(Clone)"));
		Assert.Null (GameObject.Find ("BumperB(Clone)"));

		Click ("Play");
		// After two taps the hit is expected to reset the bumper count to 0.
		TapAt (new Vector3 (-2, -4, 0));
		TapAt (new Vector3 (2, -4, 0));
		Hit ();
		Assert.Equal (0, S.GC.NumberOfBumpers);
	}

	[Fact]
	public void TheBallWrapsAtNinetyPercentOfTheBackgroundsHalfWidth () {
		Start ();
		Click ("Play");
		// At 480x800 the wrap edge is 2.7, 90% of a half width of 3. Moving the ball to 2.8 passes
		// that edge, so one frame later it is expected at -2.7, and the reverse on the left.
		S.Ball.GetComponent<Rigidbody2D> ().position = new Vector2 (2.8f, 0);
		Engine.Frame ();
		Assert.Equal (-2.7f, BallPosition.x, 2);
		S.Ball.GetComponent<Rigidbody2D> ().position = new Vector2 (-2.8f, 0);
		Engine.Frame ();
		Assert.Equal (2.7f, BallPosition.x, 2);
	}

	[Fact]
	public void TheDemoBallDropsBumpersAndHidesDuringARound () {
		Start ();
		Assert.True (Until (() => GameObject.Find ("BumperA(Clone)") || GameObject.Find ("BumperB(Clone)"), 3));
		Click ("Play");
		Assert.False (S.DemoBall.gameObject.activeSelf);
		Assert.True (Until (() => !S.Ball.GameStarted, 8));
		Assert.True (S.DemoBall.gameObject.activeSelf);
		// After the round the demo ball is back at y 5. Its wrap edge is 3, not 2.7, so x 3.1
		// wraps to -3.
		Assert.Equal (5, S.DemoBall.transform.position.y, 2);
		S.DemoBall.GetComponent<Rigidbody2D> ().position = new Vector2 (3.1f, 4);
		Engine.Frame ();
		Assert.Equal (-3, S.DemoBall.transform.position.x, 2);
	}

	[Fact]
	public void TheScreenKeepsTheReferenceWidthAndShrinksTheBalls () {
		foreach (int width in new[] { 480, 360 }) {
			Engine.Clear ();
			Engine.SetScreen (width, 800);
			Start ();
			// At 480 wide, aspect 0.6 > 0.5859375, so ratio = 0.5859375 / 0.6 ≈ 0.977 and the size
			// is ≈ 4.883. At 360 wide, aspect 0.45, so ratio = 0.45 / 0.5859375 ≈ 0.768 and the
			// size is ≈ 6.510.
			float aspect = width / 800f, ratio = aspect > 0.5859375f ? 0.5859375f / aspect : aspect / 0.5859375f;
			Assert.Equal (5 * 0.5859375f / aspect, S.Camera.orthographicSize, 3);
			Assert.Equal (0.6f * ratio, S.Ball.transform.localScale.x, 3);
			Assert.Equal (0.6f * ratio, S.DemoBall.transform.localScale.x, 3);
			Assert.Equal (3 * ratio, GameObject.Find ("Title").transform.localScale.x, 3);
			// The ball starts at the top edge of the view, at the camera's orthographic size, with
			// z -1.
			Assert.Equal (new Vector3 (0, S.Camera.orthographicSize, -1), BallPosition);
			Click ("Play");
			TapAt (new Vector3 (2, -4, 0));
			Engine.Frame ();
			GameObject bumper = GameObject.Find ("BumperA(Clone)") ?? GameObject.Find ("BumperB(Clone)");
			Assert.Equal (7 * ratio, bumper.transform.localScale.x, 3);
		}
	}

	[Fact]
	public void UsingALifePutsTheBallBackAndTheRoundGoesOn () {
		// Each life costs 200, so 400 points allow one paid life and leave 200.
		PlayerPrefs.SetInt ("DecorationPoints", 400);
		Start ();
		Click ("Play");
		Engine.Run (1);
		Vector3 start = BallPosition;
		// The lives panel is opened directly instead of by losing the ball, and it appears on the
		// next frame.
		S.GC.LivesPanelOn ();
		Engine.Frame ();
		Assert.Equal ("LivesPanel", S.OpenPanels ());
		Click ("UseLife");
		Assert.True (S.Ball.GameStarted);
		Assert.Equal ("-", S.OpenPanels ());
		Assert.True (BallPosition.y > start.y);
		Assert.True (Until (() => !S.Ball.GameStarted, 8));
		Assert.Equal (200, S.GC.DecorationPoints);
		// This is called after the round has ended. The test expects UseLife then to leave the
		// points at 200 and the round still over.
		S.GC.LivesPanelOn ();
		Engine.Frame ();
		Click ("UseLife");
		Assert.True (Until (() => !S.Ball.GameStarted, 8));
		Assert.Equal (200, S.GC.DecorationPoints);
	}

	[Fact]
	public void AnObjectBelowTheBackgroundIsSwitchedOff () {
		Start ();
		Assert.True (S.Leaf.gameObject.activeSelf);
		// Within Until's default 5 s, the leaf is expected to fall below y -5 and be switched off.
		Assert.True (Until (() => !S.Leaf.gameObject.activeSelf));
		Assert.True (S.Leaf.transform.position.y < -5);
	}
}
