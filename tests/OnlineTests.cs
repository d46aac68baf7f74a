/*
 * Tests the Facebook sign-in against the score server. Each test seeds the server's records and
 * the FB user, builds the scene with Play.Start, then clicks buttons and runs frames. It then
 * checks the login buttons, the player's fields, PlayerPrefs and what the server stored. Record
 * and Stored write and read records as PlayerRecord JSON. Field reads FacebookLogin's private
 * button objects by reflection.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnlineTests : Play {

	/// <summary>
	/// The name is always "x", so a later check for "Ann" shows that the login rewrote the record
	/// with the Facebook first name.
	/// </summary>
	static string Record (string id, int highscore, string inventory) {
		return JsonUtility.ToJson (new PlayerRecord { id = id, name = "x", highscore = highscore, inventory = inventory });
	}

	/// <summary>
	/// The dictionary indexer throws KeyNotFoundException when nothing was put under this id, and
	/// that fails the test.
	/// </summary>
	PlayerRecord Stored (string id) { return JsonUtility.FromJson<PlayerRecord> (Server.Records[id]); }

	// The login and logout buttons of the three screens show the given state.
	bool Buttons (bool loggedIn) {
		// The screen "" checks logoutBtnGO and loginBtnGO, and "Settings" checks
		// logoutBtnGOSettings and loginBtnGOSettings. One wrong button on any screen makes the
		// result false.
		bool shown = true;
		foreach (string screen in new[] { "", "Settings", "Home" }) {
			shown &= Field ("logoutBtnGO" + screen).activeSelf == loggedIn && Field ("loginBtnGO" + screen).activeSelf != loggedIn;
		}
		return shown;
	}

	GameObject Field (string name) {
		// A missing field name gives a null FieldInfo, and GetValue then throws.
		return (GameObject)typeof (FacebookLogin).GetField (name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue (S.Facebook);
	}

	[Fact]
	public void LoginSyncsWithTheServersRecordAndLogoutSwitchesBack () {
		// The server's record has a best of 40 and items 0, 5, 40 and 80 unlocked. SetUser is
		// called without loggedIn, so the game starts logged out and the login goes through the
		// high-score panel.
		Server.Records["7"] = Record ("7", 40, Unlocked (0, 5, 40, 80));
		FB.SetUser ("7", "Ann");
		Start ();
		Click ("HighScores");
		Click ("Login");
		// This is enough time for the login, the graph query and the web requests to finish. The
		// following checks expect the server's 40 and item 5 to be taken over locally, and the
		// record to be written back.
		Engine.Run (0.1f);
		Assert.True (Buttons (true));
		Assert.Equal ("7", S.Facebook.FB_Id);
		Assert.Equal ("Ann", S.Facebook.FB_Name);
		Assert.Equal (40, CloudVariables.Highscore);
		Assert.False (S.Icon ("balls", 5).transform.GetChild (0).gameObject.activeSelf);
		Assert.True (S.Icon ("balls", 5).GetComponent<Button> ().enabled);
		Assert.Equal ('1', S.GC.InventoryString[5]);
		Assert.Equal (40, PlayerPrefs.GetInt ("Highscore"));
		Assert.Equal ("Ann", Stored ("7").name);
		Assert.Equal (S.GC.InventoryString, Stored ("7").inventory);

		Click ("HomeLogout");
		Assert.False (FB.IsLoggedIn);
		Assert.True (Buttons (false));
	}

	[Fact]
	public void AUserStillLoggedInAtStartIsRestoredAndTheLocalBestIsKept () {
		PlayerPrefs.SetInt ("Highscore", 20);
		Server.Records["9"] = Record ("9", 10, Unlocked (0, 40, 80));
		// Here loggedIn is true, so a token exists before Start and the game restores the user
		// with no click.
		FB.SetUser ("9", "Bo", true);
		Start ();
		Engine.Run (0.1f);
		Assert.True (Buttons (true));
		Assert.Equal ("Bo", S.Facebook.FB_Name);
		// The local best of 20 beats the server's 10, so it is expected both locally and in the
		// rewritten record.
		Assert.Equal (20, CloudVariables.Highscore);
		Assert.Equal (20, Stored ("9").highscore);
	}

	[Fact]
	public void AFirstLoginPutsTheLocalRecordOnTheServer () {
		// No record exists for "3", so logging in from Home (with its confirm step) is expected to
		// create one from the local best of 12 and the local inventory.
		PlayerPrefs.SetInt ("Highscore", 12);
		FB.SetUser ("3", "Cy");
		Start ();
		Click ("HomeLogin");
		Click ("ConfirmLogin");
		Engine.Run (0.1f);
		Assert.Equal (12, Stored ("3").highscore);
		Assert.Equal (S.GC.InventoryString, Stored ("3").inventory);
	}

	[Fact]
	public void ACancelledLoginChangesNothing () {
		// The constructor's FB.Reset leaves no user, so the login answers {"cancelled":true}. The
		// test expects no id, no buttons switched and no record put.
		Start ();
		Click ("HomeLogin");
		Click ("ConfirmLogin");
		Engine.Run (0.1f);
		Assert.True (Buttons (false));
		Assert.Equal (string.Empty, S.Facebook.FB_Id);
		Assert.Empty (Server.Records);
	}

	[Fact]
	public void TheHighScorePanelShowsThePlayersAndTheServersBest () {
		PlayerPrefs.SetInt ("Highscore", 9);
		// The server's best is 55 and the local best is 9; GlobalDigits should show the server's
		// best from /highscore, and BestDigits the local one.
		Server.Records["1"] = Record ("1", 55, Unlocked ());
		Server.Records["2"] = Record ("2", 12, Unlocked ());
		Start ();
		Click ("HighScores");
		Assert.Equal ("HighScoresPanel", S.OpenPanels ());
		Assert.Equal ("55", Digits ("GlobalDigits"));
		Assert.Equal ("9", Digits ("BestDigits"));
		Click ("FullHighScores");
		Assert.Equal ("https://scores.example/smallball/highscores", Engine.LastURL);
	}
}
