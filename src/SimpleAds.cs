/*
 * Handles Unity Ads for the game. A skippable video can be shown between games after at least
 * seven game-overs, and a rewarded video that plays to the end grants 100 bonus points. Update
 * enables the reward buttons each frame only while a reward can be offered, and otherwise disables
 * them and calls Advertisement.Initialize again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using System;
using UnityEngine.UI;

public class SimpleAds : MonoBehaviour {

	public GameObject GC;
	GameController gc;

	public GameObject rewardButton;
	Button rewardButtonButton;
	public Button settingsRewardButton;
	public Button promptRewardButton;
	public Button stylePageRewardButton;
	public Button instructionsRewardButton;
	public GameObject videoRewardPanel;

	public GameObject pointRenewPromptPanel;

	string gameId = "YOUR_UNITY_ADS_GAME_ID";

	bool rewardPlayer = false;
	bool hideButton = false;
	[SerializeField] GameObject replayButton;
	[SerializeField] GameObject tempBall;



	// Use this for initialization
	void Start () {
		SetupAdSpace ();
		gc = GC.GetComponent<GameController> ();
		rewardButtonButton = rewardButton.GetComponent<Button> ();
	}

	void SetupAdSpace(){
		Advertisement.Initialize (gameId);	// Ads stuffs
	}

	public void ShownAnAd_Skippable () {
		// Shown only when the video is ready, no game is running and the count is 7 or more; the
		// replay button and temporary ball are hidden for 2 seconds as it starts.
		if (Advertisement.IsReady ("video") && gc.gameHasStarted() == false && gc.BCGameOverCount >= 7) {
			gc.resetGameOverCount ();
			StartCoroutine (HidePlayAgain ());
			Advertisement.Show ("video");
		}
	}

	IEnumerator ShowAdWhenReady_Skippable () {
		// Yields one frame at a time while the ad is not ready, a game is running and fewer than 7
		// game-overs are counted; once any of these fails, the count is reset and the ad is shown.
		while (!Advertisement.IsReady ("video") && (gc.gameHasStarted () && gc.BCGameOverCount < 7)) {
			yield return null;
		}
		gc.resetGameOverCount ();
		Advertisement.Show ("video");
	}

	IEnumerator HidePlayAgain () {
		replayButton.SetActive (false);
		tempBall.SetActive (false);
		hideButton = true;
		yield return new WaitForSeconds (2);
		replayButton.SetActive (true);
		tempBall.SetActive (true);
		hideButton = false;
	}

	public void ShownAnAd () {
		StartCoroutine (ShowAdWhenReady ());
	}

	IEnumerator ShowAdWhenReady () {
		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;
		// Polls each frame until the rewarded video is ready; the callback set above decides
		// whether a reward is given.
		while (!Advertisement.IsReady ("rewardedVideo")) {
			yield return null;
		}
		Advertisement.Show ("rewardedVideo", options);
	}
	// Update is called once per frame
	void Update () {
		// hideButton keeps the buttons off during the 2-second window started by HidePlayAgain.
		if (Advertisement.IsReady ("rewardedVideo") && gc.BonusPoints == 0 && !gc.gameHasStarted() && gc.ItemsLeftUnlocked > 0 && hideButton == false) {
			rewardButton.SetActive (true);
			settingsRewardButton.interactable = true;
			promptRewardButton.interactable = true;
			stylePageRewardButton.interactable = true;
			instructionsRewardButton.interactable = true;
		} else {
			rewardButton.SetActive (false);
			settingsRewardButton.interactable = false;
			promptRewardButton.interactable = false;
			stylePageRewardButton.interactable = false;
			instructionsRewardButton.interactable = false;
			SetupAdSpace ();
		}
	}

	void rewardPlayerNow(){
		gc.RewardingPlayer = true;
		gc.BonusPoints = 100;
		gc.BonusPointsAboveZero = true;
		gc.SetRPSprite ();
		gc.updateDecorationPointMessage ();
		gc.resetGameOverCount ();
		gc.SyncScores_Write ();
		pointRenewPromptPanel.GetComponent <HighScorePanel> ().PanelOff ();
		videoRewardPanel.GetComponent <HighScorePanel> ().PanelOn ();
	}

	IEnumerator WaitThenReward () {
		yield return new WaitForSeconds (5);
		rewardPlayerNow ();
	}

	void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			rewardPlayerNow ();
			break;
		// A skipped or failed rewarded video only logs a message and grants nothing.
		case ShowResult.Skipped:
			Debug.Log ("Ad Skipped");
			break;
		case ShowResult.Failed:
			Debug.Log ("Ad failed");
			break;
		}
	}
}
