/*
 * Tests drive the game's menus and a round through helpers inherited from Play. Most tests start
 * the scene, click named objects or swipe, and then assert the open panels, sprites, audio
 * sources, button states and stored preferences that result. Some tests write preferences to a
 * temp file, clear the engine and start again from that file to check that a choice survives a
 * restart.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : Play {

	/// <summary>
	/// GameObject.Find returns null for a missing or inactive object, so this throws instead of
	/// returning null when the name is not active in the scene.
	/// </summary>
	static T Find<T> (string name) { return GameObject.Find (name).GetComponent<T> (); }

	/// <summary>
	/// Writes the given lines to a new temp file and returns its path. With no arguments the file
	/// is empty. Callers pass the path to Start and delete the file afterwards.
	/// </summary>
	static string Prefs (params string[] lines) {
		string file = Path.GetTempFileName ();
		File.WriteAllLines (file, lines);
		return file;
	}

	[Fact]
	public void ABodyChosenOnTheSecondPageGoesOnBothBallsAndStays () {
		string prefs = Prefs ("Inventory=" + Unlocked (0, 25, 40, 80));
		Start (prefs);
		Click ("Style");
		Assert.Equal ("StylePanel", S.OpenPanels ());
		// A swipe of -200 pixels moves the ball grid forward one page, which the "2/2" counter
		// confirms.
		Scene.SwipeBy (-200);
		Assert.Equal ("2/2", Find<Text> ("PageCount").text);
		Assert.True (S.Icon ("balls", 25).activeInHierarchy);
		Scene.Click (S.Icon ("balls", 25));
		Assert.Equal ("body25", Find<Image> ("DisplayBall").sprite.name);
		Click ("CloseStyle");
		Assert.Equal ("-", S.OpenPanels ());
		Assert.Equal ("body25", S.Ball.GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal ("body25", S.DemoBall.GetComponent<SpriteRenderer> ().sprite.name);

		// Clearing the engine and starting from the same prefs file shows that the chosen body was
		// saved, not just held in memory.
		Engine.Clear ();
		Start (prefs);
		Assert.Equal ("body25", S.Ball.GetComponent<SpriteRenderer> ().sprite.name);
		File.Delete (prefs);
	}

	[Fact]
	public void EyesMouthsAndHatsFillTheirOwnSlotsAndLockedIconsDoNothing () {
		PlayerPrefs.SetString ("Inventory", Unlocked (0, 40, 43, 65, 80, 84));
		Start ();
		Click ("Style");
		// Clicking ball icon 3 must leave the display on body0.
		Scene.Click (S.Icon ("balls", 3));
		Assert.Equal ("body0", Find<Image> ("DisplayBall").sprite.name);
		Click ("Accessories");
		Scene.Click (S.Icon ("accessories", 3));
		Click ("PageForward");
		Scene.Click (S.Icon ("accessories", 25));
		Assert.Equal ("eyes3", Find<Image> ("DisplayEyes").sprite.name);
		Assert.Equal ("mouth5", Find<Image> ("DisplayMouth").sprite.name);
		// The third slot stays 0 here. The trail test shows that the trail choice lands in that
		// slot.
		Assert.Equal (new[] { 3, 25, 0 }, S.GC.BallAccessoryIndex);
		Click ("PageBack");
		// A single click on accessory icon 0 blanks both the eyes and the mouth.
		Scene.Click (S.Icon ("accessories", 0));
		Assert.Equal ("blank", Find<Image> ("DisplayEyes").sprite.name);
		Assert.Equal ("blank", Find<Image> ("DisplayMouth").sprite.name);
		Click ("Hats");
		Scene.Click (S.Icon ("hats", 4));
		Assert.Equal ("hat4", Find<Image> ("DisplayHat").sprite.name);
		Click ("CloseStyle");
		Assert.Equal ("hat4", GameObject.Find ("BallHat").GetComponent<SpriteRenderer> ().sprite.name);
		// The hat is stored under its own PlayerPrefs key, separate from the accessory array.
		Assert.Equal (4, PlayerPrefs.GetInt ("BallHatIndex"));
	}

	[Fact]
	public void TabsAndPagesSwitchAndASwipeAtAGridsEndMovesToTheNextTab () {
		Start ();
		Click ("Style");
		Click ("Hats");
		Assert.True (S.Style.hatsScroller.activeSelf);
		Assert.False (S.Style.ballsScroller.activeSelf);
		// The selected tab is tinted and the other tabs go back to white.
		Assert.Equal (new Color (0.24f, 0.8f, 0.9f), Find<Image> ("Hats").color);
		Assert.Equal (Color.white, Find<Image> ("Balls").color);
		Click ("Balls");
		// On the first page the back arrow is disabled. On the last page the forward arrow is
		// disabled.
		Assert.False (Find<Button> ("PageBack").interactable);
		Click ("PageForward");
		Assert.Equal ("2/2", Find<Text> ("PageCount").text);
		Assert.False (Find<Button> ("PageForward").interactable);
		Assert.True (Find<Button> ("PageBack").interactable);
		// At the last ball page a leftward swipe switches to the accessories tab instead of
		// paging, and a rightward swipe brings the balls tab back.
		Scene.SwipeBy (-200);
		Assert.True (S.Style.accessoriesScroller.activeSelf);
		Assert.False (S.Style.ballsScroller.activeSelf);
		Scene.SwipeBy (200);
		Assert.True (S.Style.ballsScroller.activeSelf);
	}

	[Fact]
	public void TheTrailPlaysDuringARoundAndPausesInsideTheHidingZone () {
		PlayerPrefs.SetInt ("Highscore", 30);
		Start ();
		Click ("Style");
		Click ("Trails");
		Click ("Trail1");
		Assert.Equal (1, S.GC.BallAccessoryIndex[2]);
		Click ("CloseStyle");
		Click ("Play");
		ParticleSystem trail = GameObject.Find ("BallTrail").transform.GetChild (0).GetComponent<ParticleSystem> ();
		Assert.Equal ("TrailFx1(Clone)", trail.name);
		Assert.True (trail.isPlaying);
		// The trail must stop on some frame. When it does, the ball's y must lie between -3.5 and
		// -1.5.
		Assert.True (Until (() => !trail.isPlaying));
		Assert.InRange (BallPosition.y, -3.5f, -1.5f);
		// After pausing, the trail must start again once the ball is below -2.5.
		Assert.True (Until (() => trail.isPlaying));
		Assert.True (BallPosition.y < -2.5f);
	}

	[Fact]
	public void SoundTogglesSwitchTheSourcesAndAreAppliedAtTheNextStart () {
		string prefs = Prefs ();
		Start (prefs);
		Click ("Settings");
		// The Sfx toggle turns off the ball's two sources and the achievement sound but leaves the
		// background music on.
		Click ("Sfx");
		Assert.False (S.Ball.GetComponent<AudioSource> ().enabled);
		Assert.False (S.Ball.transform.GetChild (0).GetComponent<AudioSource> ().enabled);
		Assert.False (Find<AudioSource> ("AchievementSound").enabled);
		Assert.True (S.Background.GetComponent<AudioSource> ().enabled);
		Click ("Music");
		Assert.False (S.Background.GetComponent<AudioSource> ().enabled);

		Engine.Clear ();
		// After a restart from the same file, both sounds stay off and both toggles show as off.
		Start (prefs);
		Assert.False (S.Ball.GetComponent<AudioSource> ().enabled);
		Assert.False (S.Background.GetComponent<AudioSource> ().enabled);
		Click ("Settings");
		Assert.False (Find<Toggle> ("Sfx").isOn);
		Assert.False (Find<Toggle> ("Music").isOn);
		File.Delete (prefs);
	}

	[Fact]
	public void TheMuteButtonSilencesAndRestoresTheSound () {
		Start ();
		Click ("Settings");
		Click ("Mute");
		Assert.False (S.Ball.GetComponent<AudioSource> ().enabled);
		Assert.False (S.Background.GetComponent<AudioSource> ().enabled);
		Click ("Mute");
		Assert.True (S.Ball.GetComponent<AudioSource> ().enabled);
		Assert.True (S.Background.GetComponent<AudioSource> ().enabled);
	}

	/// <summary>
	/// The extra frame lets the Escape press be handled before the next assertion.
	/// </summary>
	static void Back () {
		Engine.Key (KeyCode.Escape);
		Engine.Frame ();
	}

	[Fact]
	public void TheBackKeyClosesTheOpenPanelOrEndsARunningAd () {
		Start ();
		// A Back press with nothing open must not disturb anything, so opening Settings still
		// works.
		Back ();
		Click ("Settings");
		Assert.Equal ("SettingsPanel", S.OpenPanels ());
		Back ();
		Assert.Equal ("-", S.OpenPanels ());
		Click ("HighScores");
		// Setting the flag directly stands in for a running ad. The first Back must end the ad and
		// leave the panel open, and only the second Back closes it.
		S.GC.AdRunning = true;
		Back ();
		Assert.False (S.GC.AdRunning);
		Assert.Equal ("HighScoresPanel", S.OpenPanels ());
		Back ();
		Assert.Equal ("-", S.OpenPanels ());
	}

	[Fact]
	public void InstructionPagesStepWithTheirLabelAndArrows () {
		Start ();
		Click ("Instructions");
		Click ("NextPage");
		Assert.Equal ("Page 2", Find<Text> ("PageLabel").text);
		// Inactive objects are not found by GameObject.Find, so a null or missing result here
		// means the page or arrow is hidden.
		Assert.True (GameObject.Find ("Page2") && !GameObject.Find ("Page1"));
		Assert.True (GameObject.Find ("PrevPage"));
		Click ("NextPage");
		Assert.Equal ("Page 3", Find<Text> ("PageLabel").text);
		Assert.Null (GameObject.Find ("NextPage"));
		Click ("PrevPage");
		Assert.Equal ("Page 2", Find<Text> ("PageLabel").text);
		Assert.True (GameObject.Find ("NextPage") && GameObject.Find ("PrevPage"));
		Click ("PrevPage");
		Assert.Null (GameObject.Find ("PrevPage"));
	}

	[Fact]
	public void LinksOpenTheirPages () {
		Start ();
		Click ("Settings");
		foreach (string link in new[] { "CreditSound", "CreditLogo", "CreditAsap", "Link" }) {
			// Each link must change the last opened URL to one starting with "http", which proves
			// every link opens its own page.
			string before = Engine.LastURL;
			Click (link);
			Assert.StartsWith ("http", Engine.LastURL);
			Assert.NotEqual (before, Engine.LastURL);
		}
		Assert.Equal ("http://google.com", Engine.LastURL);
	}

	[Fact]
	public void AHighScoreOf60OpensTheColourSectionsSwitcherAndAGraphicGoesOnTheBalls () {
		// A high score of 59 leaves the switcher disabled and the locked badge visible. At 60 the
		// badge is gone.
		PlayerPrefs.SetInt ("Highscore", 59);
		Start ();
		Click ("Style");
		Assert.False (Find<Button> ("Switcher").interactable);
		Assert.True (GameObject.Find ("LockedBadge"));
		Assert.Null (GameObject.Find ("NotUnlocked"));

		Engine.Clear ();
		PlayerPrefs.SetInt ("Highscore", 60);
		Start ();
		Click ("Style");
		Assert.Null (GameObject.Find ("LockedBadge"));
		Click ("Colour2");
		// The marker moves onto the swatch that was clicked.
		Assert.Equal (GameObject.Find ("Colour2").transform.position, GameObject.Find ("ColourMarker").transform.position);
		Click ("Switcher");
		Assert.Null (GameObject.Find ("Colours"));
		Click ("Graphic3");
		// Clicking Graphic3 stores index 2.
		Assert.Equal (2, S.GC.BallGraphicIndex);
		Assert.Equal (GameObject.Find ("Graphic3").transform.position, GameObject.Find ("GraphicMarker").transform.position);
		Click ("Switcher");
		Assert.Null (GameObject.Find ("Graphics"));
		Click ("CloseStyle");
		Assert.Equal ("body2", S.Ball.GetComponent<SpriteRenderer> ().sprite.name);
	}

	[Fact]
	public void TheIconLayoutLogsItsFillersSize () {
		// Console output is redirected so the layout's log line can be read. The finally block
		// restores the console even if the scene build throws.
		StringWriter output = new StringWriter ();
		TextWriter console = System.Console.Out;
		System.Console.SetOut (output);
		try {
			S = Scene.Build ();
			// The filler is placed at (12, 34) so that the expected posX and posY in the log are
			// known.
			S.IconLayout.iconFiller.transform.position = new Vector3 (12, 34, 0);
			Engine.Frame ();
		} finally {
			System.Console.SetOut (console);
		}
		Assert.Contains ("w: 64, h: 64, posX: 12, posY: 34", output.ToString ());
	}
}
