/*
 * Opens and closes a panel through the GameController: opening registers it as the current panel,
 * loads scores and turns off the trail preview, while PanelOff2 hides it, reapplies the sprite,
 * writes scores and, for an achievement panel, shows an interstitial ad.
 */
using UnityEngine;

public class SettingsPanel : MonoBehaviour {

	public GameObject _panel;
	public GameObject GC;
	GameController gc;
	public GameObject SC;
	StyleController sc;
	public GameObject adMobAds;
	AdMobController AMC;


	public bool achievementPanel = false;

	// Use this for initialization
	void Start () {
		gc = GC.GetComponent<GameController> ();
		AMC = adMobAds.GetComponent <AdMobController> ();
		sc = SC.GetComponent<StyleController> ();
	}

	// Update is called once per frame
	void Update () {

	}

	public void PanelOn () {
		_panel.SetActive(true);
		gc.setCurrentOpenPanel (this.gameObject);
		gc.GetScores ();
		sc.SetTempBallTrailState (false);
	}

	public void PanelOff2 (){
		_panel.SetActive(false);
		sc.SetSprite ();
		gc.SyncScores_Write ();
		if (achievementPanel) {
			AMC.ShowInterstitial ();
		}
	}


	public void PanelOff (){
		gc.closeCurrentOpenPanel ();
	}
}
