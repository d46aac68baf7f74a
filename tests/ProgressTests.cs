/*
 * Tests the milestone badges, decoration points, the item picker, reward videos and the skippable
 * video, using Play's helpers. Round(n) clicks Play, lands n hits and waits for the round to end.
 * PlayerPrefs values set before Start act as the saved progress.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class ProgressTests : Play {

	[Fact]
	public void ANewBestMilestoneShowsItsBadgeAndPanelAndClosingItRunsTheInterstitial () {
		Start ();
		// Ten hits make a new best of 10, which is expected to open the a10 badge with its sound.
		// The trail caption stays empty until 30 (see the next test).
		Round (10);
		Assert.Equal ("AchievementPanel", S.OpenPanels ());
		Assert.Equal ("a10", GameObject.Find ("AchievementImage").GetComponent<Image> ().sprite.name);
		Assert.True (GameObject.Find ("AchievementSound").GetComponent<AudioSource> ().isPlaying);
		Assert.Equal (string.Empty, GameObject.Find ("TrailCaption").GetComponent<Text> ().text);

		Click ("CloseAchievement");
		// After closing, the Play button and the demo ball are expected to stay hidden while the
		// interstitial runs, and Play to return after 2.1 s of engine time.
		Assert.Equal ("-", S.OpenPanels ());
		Assert.False (S.Play.activeSelf);
		Assert.False (S.DemoBall.gameObject.activeSelf);
		Engine.Run (2.1f);
		Assert.True (S.Play.activeSelf);

		// A score of 5 is below the best of 10, so no panel is expected to open this time.
		Round (5);
		Assert.Equal ("-", S.OpenPanels ());
	}

	[Fact]
	public void ThirtyShowsTheTrailCaptionAndUnlocksTheTrailButtons () {
		Start ();
		// Trail button 1 starts locked; the score of 30 is expected to unlock it.
		Assert.False (S.GC.trailButtons[1].GetComponent<Button> ().interactable);
		Round (30);
		Assert.NotEqual (string.Empty, GameObject.Find ("TrailCaption").GetComponent<Text> ().text);
		Assert.Equal ("a30", GameObject.Find ("AchievementImage").GetComponent<Image> ().sprite.name);
		Assert.True (S.GC.trailButtons[1].GetComponent<Button> ().interactable);
	}

	[Fact]
	public void ClosingTheMilestonePanelWith200PointsOpensThePicker () {
		// 390 + 10 hits = 400. The picker opens at once with 200 left, and choosing an option
		// stacks NewItemPanel over the milestone panel. Closing the milestone panel with 200 still
		// there spends them on a second picker, leaving 0.
		PlayerPrefs.SetInt ("DecorationPoints", 390);
		Start ();
		Round (10);
		Assert.Equal (200, S.GC.DecorationPoints);
		Assert.True (S.ItemPicker.activeSelf);
		Click ("Option");
		Assert.Equal ("AchievementPanel,NewItemPanel", S.OpenPanels ());
		Click ("CloseNewItem");
		Click ("CloseAchievement");
		Assert.Equal (0, S.GC.DecorationPoints);
		Assert.True (S.ItemPicker.activeSelf);
		Assert.True (S.Play.activeSelf);
	}

	[Fact]
	public void TwoHundredPointsUnlockAChosenItem () {
		// 199 + 1 hit reaches 200, which opens the picker. Its three options must be distinct
		// items that are still locked ('0').
		PlayerPrefs.SetInt ("DecorationPoints", 199);
		Start ();
		Round (1);
		Assert.True (S.ItemPicker.activeSelf);
		Transform options = S.ItemPicker.transform.GetChild (0);
		int[] offered = Enumerable.Range (0, options.childCount).Select (i => options.GetChild (i).GetComponent<SelectDecoration> ().index).ToArray ();
		Assert.Equal (3, offered.Distinct ().Count ());
		Assert.All (offered, i => Assert.Equal ('0', S.GC.InventoryString[i]));
		int chosen = offered[0];

		Click ("Option");
		Assert.False (S.ItemPicker.activeSelf);
		Assert.False (S.GC.ItemPickerOpen);
		Assert.Equal (0, options.childCount);
		Assert.Equal ('1', S.GC.InventoryString[chosen]);
		Assert.Equal ('1', PlayerPrefs.GetString ("Inventory")[chosen]);
		// 100 items minus the 3 already unlocked at start minus the chosen one gives 96.
		Assert.Equal (96, S.GC.ItemsLeftUnlocked);
		Assert.Equal (0, S.GC.DecorationPoints);
		// Items 0-39 are balls, 40-79 are accessories and 80-99 are hats. The icon index is chosen
		// % 40, so item 85 is hats icon 5.
		string grid = chosen < 40 ? "balls" : chosen < 80 ? "accessories" : "hats";
		GameObject icon = S.Icon (grid, chosen % 40);
		Assert.True (icon.GetComponent<Button> ().enabled);
		Assert.False (icon.transform.GetChild (0).gameObject.activeSelf);
		Assert.Equal ("NewItemPanel", S.OpenPanels ());
		Assert.StartsWith ("\"", GameObject.Find ("Caption").GetComponent<Text> ().text);
		Assert.Equal (icon.GetComponent<Image> ().overrideSprite, GameObject.Find ("NewItemImage").GetComponent<Image> ().sprite);
	}

	[Fact]
	public void PointsEarnedOrSpentStayWhenAPanelOpens () {
		// 10 + 2 hits = 12. Opening and closing the Style panel mid-round must not reset the
		// count, and the 12 is expected in PlayerPrefs once the round ends.
		PlayerPrefs.SetInt ("DecorationPoints", 10);
		Start ();
		Click ("Play");
		Hit ();
		Hit ();
		Click ("Style");
		Click ("CloseStyle");
		Assert.Equal (12, S.GC.DecorationPoints);
		Assert.True (Until (() => !S.Ball.GameStarted, 8));
		Assert.Equal (12, PlayerPrefs.GetInt ("DecorationPoints"));

		// Engine.Clear starts a second scene in the same test; the prefs are set after it so this
		// scene starts from 198.
		Engine.Clear ();
		PlayerPrefs.SetInt ("DecorationPoints", 198);
		Start ();
		// 198 + 2 hits = 200 opens the picker. Passing through Settings must keep the picker open,
		// so the Option click still finds it and spends the 200.
		Round (2);
		Click ("Settings");
		Click ("CloseSettings");
		Click ("Option");
		Assert.Equal (0, S.GC.DecorationPoints);
		Assert.Equal (0, PlayerPrefs.GetInt ("DecorationPoints"));
	}

	[Fact]
	public void AWatchedVideoGivesBonusPointsThatTripleEachHit () {
		Start ();
		Assert.True (S.RewardButton.activeSelf);
		// A finished video grants 100 bonus points, swaps the badge sprite and saves the points.
		// The Reward button is expected to hide one frame later.
		Click ("Reward");
		Assert.Equal (100, S.GC.BonusPoints);
		Assert.Equal ("RewardPanel", S.OpenPanels ());
		Assert.Equal ("bonusPoints", GameObject.Find ("PointsBadge").GetComponent<Image> ().sprite.name);
		Assert.Equal (100, PlayerPrefs.GetInt ("BonusPoints"));
		Engine.Frame ();
		Assert.False (S.RewardButton.activeSelf);
		Click ("CloseReward");

		// Two hits give 6 points, 3 each, while the bonus drops from 100 to 98, one per hit.
		Round (2);
		Assert.Equal (6, S.GC.DecorationPoints);
		Assert.Equal (98, S.GC.BonusPoints);
	}

	[Fact]
	public void ASkippedOrFailedVideoGivesNothing () {
		Start ();
		foreach (ShowResult end in new[] { ShowResult.Skipped, ShowResult.Failed }) {
			// The next video ends as Skipped and then as Failed; in both cases no points and no
			// panel are expected.
			Advertisement.NextResult = end;
			Click ("Reward");
			Assert.Equal (0, S.GC.BonusPoints);
			Assert.Equal ("-", S.OpenPanels ());
		}
	}

	[Fact]
	public void RewardButtonsAreOfferedOnlyBetweenRoundsWithItemsLeftAndNoBonus () {
		// With all 100 items unlocked there is nothing to win, so the Reward button is expected to
		// stay hidden.
		PlayerPrefs.SetString ("Inventory", new string ('1', 100));
		Start ();
		Engine.Frame ();
		Assert.False (S.RewardButton.activeSelf);

		Engine.Clear ();
		Start ();
		Click ("Play");
		// During a round the Reward button is hidden and the Settings reward button is not
		// interactable. Both are expected back one frame after the round ends.
		Assert.False (S.RewardButton.activeSelf);
		Click ("Settings");
		Assert.False (GameObject.Find ("SettingsReward").GetComponent<Button> ().interactable);
		Assert.True (Until (() => !S.Ball.GameStarted, 8));
		Engine.Frame ();
		Assert.True (S.RewardButton.activeSelf);
		Assert.True (GameObject.Find ("SettingsReward").GetComponent<Button> ().interactable);
	}

	[Fact]
	public void WhenBonusPointsRunOutThePromptOpens () {
		Start ();
		Click ("Reward");
		Click ("CloseReward");
		// A hundred hits use up the 100 bonus points, so the prompt panel opens and the badge
		// returns to plain points.
		Round (100);
		Assert.Equal (0, S.GC.BonusPoints);
		Assert.Contains ("PromptPanel", S.OpenPanels ());
		Assert.Equal ("points", GameObject.Find ("PointsBadge").GetComponent<Image> ().sprite.name);
	}

	[Fact]
	public void SevenRoundsWithoutAnItemRunTheSkippableVideo () {
		Start ();
		// Each round with no hits raises GameOverCount. Up to six the Play button stays shown.
		for (int i = 0; i < 6; i++) {
			Round (0);
			Assert.True (S.Play.activeSelf);
		}
		Assert.Equal (6, S.Ball.GameOverCount);
		// The seventh round resets the count to 0 and runs the video, which hides Play and the
		// demo ball for about 2 s.
		Round (0);
		Assert.Equal (0, S.Ball.GameOverCount);
		Assert.False (S.Play.activeSelf);
		Assert.False (S.DemoBall.gameObject.activeSelf);
		Engine.Run (2.1f);
		Assert.True (S.Play.activeSelf);
		Assert.True (S.DemoBall.gameObject.activeSelf);
	}
}
