/*
 * Tracks achievement tiers from game-over scores. SetAchievement picks the badge sprite for the
 * highest threshold a score reaches and shows it on two images. DisplayNewAchievement opens a
 * panel when the score crosses the pending tier and moves that tier on. Both read and write
 * curTag, and the setters let outside code seed curTag and nextTag first.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementController : MonoBehaviour {

	public Image currentAchievement;

	public Sprite a10, a20, a30, a40, a50, a60, a70, a80, a90, a100, a150, a250, a500, aNull;

	private int curTag;

	public int CurTag{
		set{ curTag = value; }
	}

	private int nextTag;

	public int NextTag{
		set{ nextTag = value; }
	}

	[SerializeField]
	private Text trailCaption;

	public Image displayedAchievement;

	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// The caption is set for every score, but sprites change only when i is at least curTag. A
	/// score of 73 with curTag 60 picks a70 and sets curTag to 70, while 55 leaves both unchanged.
	/// </summary>
	public void SetAchievement (int i){
		Sprite temp = null;

		if (i >= 30) {
			trailCaption.text = "A score this high lets you use Small Ball Trails! Good work!";
		} else {
			trailCaption.text = string.Empty;
		}

		if (i >= curTag) { //if we get a higher score than previously acheived.
			if (i >= 500) {
				temp = a500;
				curTag = 500;
			} else if (i >= 250) {
				temp = a250;
				curTag = 250;
			} else if (i >= 150) {
				temp = a150;
				curTag = 150;
			} else if (i >= 100) {
				temp = a100;
				curTag = 100;
			} else if (i >= 90) {
				temp = a90;
				curTag = 90;
			} else if (i >= 80) {
				temp = a80;
				curTag = 80;
			} else if (i >= 70) {
				temp = a70;
				curTag = 70;
			} else if (i >= 60) {
				temp = a60;
				curTag = 60;
			} else if (i >= 50) {
				temp = a50;
				curTag = 50;
			} else if (i >= 40) {
				temp = a40;
				curTag = 40;
			} else if (i >= 30) {
				temp = a30;
				curTag = 30;
			} else if (i >= 20) {
				temp = a20;
				curTag = 20;
			} else if (i >= 10) {
				temp = a10;
				curTag = 10;
			} else {
				temp = aNull;
				curTag = 0;
			}

			currentAchievement.sprite = temp;
			displayedAchievement.sprite = temp;
		} 
	}

	public GameObject achievementPanel;

	public void DisplayNewAchievement (int score){
		// A nextTag of 510 marks that the 500 tier has passed, so no panel opens afterwards, and
		// scores under 10 never open it.
		if (score >= nextTag && score >= 10 && nextTag != 510) {
			achievementPanel.GetComponent<HighScorePanel> ().PanelOn ();
			curTag = nextTag;

			// Tiers step by 10 up to 100, then go to 150, 250, 500 and the stop value 510. Only
			// one step is taken per call, so a score of 75 with nextTag 40 only moves nextTag to
			// 50.
			if (curTag == 500) {
				nextTag = curTag + 10;
			} else if (curTag == 250) {
				nextTag = curTag + 250;
			} else if (curTag == 150) {
				nextTag = curTag + 100;
			} else if (curTag == 100) {
				nextTag = curTag + 50;
			} else {
				nextTag = curTag + 10;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
