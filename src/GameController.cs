using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

	public GameObject ball;
	public GameObject tempBall;
	public GameObject styleController;
	public GameObject settingsController;
	public GameObject numberController;
	public GameObject achievementController;
	public GameObject rpBadge;
	public Sprite rpSprite, rpBonusSprite;
	public GameObject itemPicker;
	public GameObject optionPrefab;
	public GameObject livesPanel;
	public GameObject mainCamera;
	public GameObject[] bumpers;
	public int maxBumpers;
	public GameObject[] trailButtons;
	public GameObject colourSection;

	BallControl bc;
	SelfPlayer sp;
	StyleController sc;
	SettingsController setc;
	NumberController nc;
	AchievementController ac;
	ColourSection cs;
	Image rpImage;
	Camera cam;

	List<GameObject> openPanels = new List<GameObject> ();
	List<GameObject> placedBumpers = new List<GameObject> ();

	public bool AdRunning { get; set; }
	public bool RewardingPlayer { get; set; }
	public bool ItemPickerOpen { get; set; }
	public bool BonusPointsAboveZero { get; set; }
	public int DecorationPoints { get; set; }
	public int BonusPoints { get; set; }
	public int NumberOfBumpers { get; set; }
	public int ItemsLeftUnlocked { get; set; }
	public float BumperScale { get; set; } = 1f;
	public string InventoryString { get; set; }
	public int BallGraphicIndex { get; set; }
	public int BallHatIndex { get; set; }
	public int[] BallAccessoryIndex { get; set; } = new int[3];
	public int SFXState { get; set; } = 1;
	public int MusicState { get; set; } = 1;

	/// <summary>
	/// This forwards to BallControl and works only after Start has found it.
	/// </summary>
	public int BCGameOverCount {
		get{ return bc.GameOverCount; }
		set{ bc.GameOverCount = value; }
	}

	void Start () {
		// Start runs in this order: references first; saved values before the scores shown from
		// them; the inventory before the sprites and unlocked count that read it; then the tags
		// and trails that depend on the loaded best.
		bc = ball.GetComponent<BallControl> ();
		sp = tempBall.GetComponent<SelfPlayer> ();
		sc = styleController.GetComponent<StyleController> ();
		setc = settingsController.GetComponent<SettingsController> ();
		nc = numberController.GetComponent<NumberController> ();
		ac = achievementController.GetComponent<AchievementController> ();
		rpImage = rpBadge.GetComponent<Image> ();
		cam = mainCamera.GetComponent<Camera> ();
		cs = colourSection.GetComponent<ColourSection> ();

		ReadSavedProgress ();
		GetScores ();
		sc.produceInventory (InventoryString);
		sc.SetSprite ();
		setc.toggleSoundManual (SFXState, MusicState);
		UnlockedItemCount ();
		SetAchievementTags ();
		UnlockTrails ();
	}

	void Update () {
		// A bumper is placed on a press only during a round and while fewer than maxBumpers are
		// down. It is set at z = -1, like the balls.
		if (gameHasStarted () && Input.GetMouseButtonDown (0) && NumberOfBumpers < maxBumpers) {
			Vector3 p = cam.ScreenToWorldPoint (Input.mousePosition);
			// The int form of Random.Range excludes the maximum, so any of the bumper prefabs can
			// be picked.
			GameObject bumper = Instantiate (bumpers [Random.Range (0, bumpers.Length)]);
			bumper.transform.position = new Vector3 (p.x, p.y, -1);
			bumper.GetComponent<OnHit> ().setGameController (gameObject);
			placedBumpers.Add (bumper);
			NumberOfBumpers++;
		}
	}

	public bool gameHasStarted () {
		return bc.GameStarted;
	}

	public void resetGameOverCount () {
		bc.GameOverCount = 0;
	}

	public void ClearAllBumpers () {
		foreach (GameObject b in placedBumpers) {
			// Bumpers destroyed elsewhere are skipped; the list is emptied either way.
			if (b) {
				Destroy (b);
			}
		}
		placedBumpers.Clear ();
		NumberOfBumpers = 0;
	}

	public void NewGame () {
		ClearAllBumpers ();
		nc.YourScore (0);
	}

	public void PlaceTempAtTop (bool shouldFall) {
		sp.PlaceAtTop (shouldFall);
	}

	public void LivesPanelOn () {
		livesPanel.GetComponent<HighScorePanel> ().PanelOn ();
	}

	public void setCurrentOpenPanel (GameObject panel) {
		// Removing before adding keeps each panel in the list once, and puts a reopened panel on
		// top.
		openPanels.Remove (panel);
		openPanels.Add (panel);
	}

	// Panels can open over one another: the last one opened is closed, and the one under it is open again.
	public void closeCurrentOpenPanel () {
		if (openPanels.Count == 0) {
			return;
		}
		GameObject panel = openPanels [openPanels.Count - 1];
		openPanels.RemoveAt (openPanels.Count - 1);
		// A panel with neither script is dropped from the list, and nothing is closed.
		HighScorePanel hsp = panel.GetComponent<HighScorePanel> ();
		if (hsp) {
			hsp.PanelOff2 ();
		} else {
			SettingsPanel spn = panel.GetComponent<SettingsPanel> ();
			if (spn) {
				spn.PanelOff2 ();
			}
		}
	}

	// A raised best is saved at once, even when the round ends on the item picker.
	public void updateScore () {
		// Only a strictly higher score is saved; a tie writes nothing.
		if (bc.Score > CloudVariables.Highscore) {
			CloudVariables.Highscore = bc.Score;
			SyncScores_Write ();
		}
	}

	public void UpdateNumbers () {
		nc.YourScore (bc.Score);
		nc.YourHighestScore (CloudVariables.Highscore);
	}

	public void updateDecorationPointMessage () {
		// For example, 150 points shows 50 and 230 shows 0, never a negative number.
		nc.RP_Until_Next (Mathf.Max (0, 200 - DecorationPoints));
	}

	public void SetRPSprite () {
		rpImage.sprite = BonusPoints > 0 ? rpBonusSprite : rpSprite;
	}

	int Pref (string key, int fallback) {
		// A missing key gives the fallback, not 0. This is what makes sound and music start on at
		// 1.
		return PlayerPrefs.HasKey (key) ? PlayerPrefs.GetInt (key) : fallback;
	}

	string DefaultInventory () {
		// The layout is bodies, then eyes and mouths, then hats, with the first item of each group
		// unlocked. With 40, 20, 20 and 20 sprites the string has 100 characters, with '1' at 0,
		// 40 and 80. Each group needs at least one sprite, or an index falls outside the string.
		int accessories = sc.accessories_eyes.Length + sc.accessories_mouth.Length;
		char[] inv = new string ('0', sc.bodies.Length + accessories + sc.hats.Length).ToCharArray ();
		inv [0] = '1';
		inv [sc.bodies.Length] = '1';
		inv [sc.bodies.Length + accessories] = '1';
		return new string (inv);
	}

	// The saved progress is read once, at start; after that the game's own values are the newer ones.
	void ReadSavedProgress () {
		CloudVariables.Highscore = Pref ("Highscore", 0);
		DecorationPoints = Pref ("DecorationPoints", 0);
		BonusPoints = Pref ("BonusPoints", 0);
		InventoryString = PlayerPrefs.HasKey ("Inventory") ? PlayerPrefs.GetString ("Inventory") : DefaultInventory ();
		BallGraphicIndex = Pref ("BallGraphicIndex", 0);
		BallHatIndex = Pref ("BallHatIndex", 0);
		for (int i = 0; i < BallAccessoryIndex.Length; i++) {
			BallAccessoryIndex [i] = Pref ("BallAccessoryIndex" + i, 0);
		}
		SFXState = Pref ("SFXState", 1);
		MusicState = Pref ("MusicState", 1);
	}

	public void GetScores () {
		UpdateNumbers ();
		updateDecorationPointMessage ();
		SetRPSprite ();
	}

	/// <summary>
	/// The sound states are not written here; their own update methods save them.
	/// </summary>
	public void SyncScores_Write () {
		PlayerPrefs.SetInt ("Highscore", CloudVariables.Highscore);
		PlayerPrefs.SetInt ("DecorationPoints", DecorationPoints);
		PlayerPrefs.SetInt ("BonusPoints", BonusPoints);
		PlayerPrefs.SetString ("Inventory", InventoryString);
		PlayerPrefs.SetInt ("BallGraphicIndex", BallGraphicIndex);
		PlayerPrefs.SetInt ("BallHatIndex", BallHatIndex);
		for (int i = 0; i < BallAccessoryIndex.Length; i++) {
			PlayerPrefs.SetInt ("BallAccessoryIndex" + i, BallAccessoryIndex [i]);
		}
		PlayerPrefs.Save ();
	}

	public void updateSFXState (int state) {
		SFXState = state;
		PlayerPrefs.SetInt ("SFXState", state);
		PlayerPrefs.Save ();
	}

	public void updateMusicState (int state) {
		MusicState = state;
		PlayerPrefs.SetInt ("MusicState", state);
		PlayerPrefs.Save ();
	}

	public void UnlockedItemCount () {
		int locked = 0;
		foreach (char c in InventoryString) {
			// Every '0' is a locked item.
			if (c == '0') {
				locked++;
			}
		}
		ItemsLeftUnlocked = locked;
	}

	public void UnlockItem_ChooseItem () {
		List<int> locked = new List<int> ();
		for (int i = 0; i < InventoryString.Length; i++) {
			if (InventoryString [i] == '0') {
				locked.Add (i);
			}
		}
		if (locked.Count == 0) {
			return;
		}
		Transform holder = itemPicker.transform.GetChild (0);
		// This picks up to three distinct locked items at random without repeats. It picks fewer
		// if fewer are left, and opens nothing if none are.
		for (int n = 0; n < 3 && locked.Count > 0; n++) {
			int k = Random.Range (0, locked.Count);
			int index = locked [k];
			locked.RemoveAt (k);
			GameObject option = Instantiate (optionPrefab);
			option.transform.SetParent (holder, false);
			option.SetActive (true);
			option.GetComponent<SelectDecoration> ().index = index;
			option.GetComponent<Image> ().sprite = sc.GetIconImage (index);
		}
		itemPicker.SetActive (true);
		ItemPickerOpen = true;
	}

	public void unlockSelected (int index) {
		char[] inv = InventoryString.ToCharArray ();
		// index must lie within the inventory string. The change is saved at once.
		inv [index] = '1';
		InventoryString = new string (inv);
		sc.UnlockIcon (index);
		SyncScores_Write ();
	}

	public void SetAchievementTags () {
		int[] tags = { 10, 20, 30, 40, 50, 60, 70, 80, 90, 100, 150, 250, 500 };
		int cur = 0;
		// The result is the highest tag reached and the first one not reached. A best of 75 gives
		// 70 and 80, below 10 gives 0 and 10, and 500 or more gives 500 and 510.
		int next = 510;
		foreach (int t in tags) {
			if (CloudVariables.Highscore >= t) {
				cur = t;
			} else {
				next = t;
				break;
			}
		}
		ac.CurTag = cur;
		ac.NextTag = next;
	}

	public void UnlockTrails () {
		foreach (GameObject b in trailButtons) {
			// Trail buttons become usable from a best of 30.
			b.GetComponent<Button> ().interactable = CloudVariables.Highscore >= 30;
		}
		cs.Unlock (true, CloudVariables.Highscore);
	}
}
