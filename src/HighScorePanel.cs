/*
 * Shows and hides a popup panel, registering it with GameController as the open panel and
 * refreshing high scores when shown. Achievement and reward panels play a sound on opening.
 * Closing an achievement panel through PanelOff2 spends 200 decoration points to unlock an item,
 * or, when short of points, sets a game-over counter and shows an interstitial ad.
 */
using UnityEngine;

public class HighScorePanel : MonoBehaviour {

	public GameObject _panel;
	public GameObject GC;
	private GameController gc;
    public GameObject adMobAds;
    private AdMobController AMC;
    public GameObject selfActivatingPanel1;
    public GameObject selfActivatingPanel2;
	public bool achievementPanel,rewardPanel;
    public GameObject achievementSound;
    private AudioSource achievementSoundAC;
    private PlayerData pd;



    [SerializeField] GameObject styleC;
    StyleController sc;

	// Use this for initialization
	void Start () {
		// GC must carry both a GameController and a PlayerData component.
		gc = GC.GetComponent<GameController>();
        AMC = adMobAds.GetComponent<AdMobController>();
        pd = GC.GetComponent<PlayerData>();
        sc = styleC.GetComponent<StyleController>();
        achievementSoundAC = achievementSound.GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PanelOn(){
		_panel.SetActive (true);
        gc.setCurrentOpenPanel(gameObject);
        pd.GetHighScores();
        sc.SetTempBallTrailState(false);

        if(achievementPanel || rewardPanel)
        {
            // Play is skipped while the source's component or object is inactive, so a disabled
            // source stays silent.
            if (achievementSoundAC.isActiveAndEnabled)
            {
                achievementSoundAC.Play();
            }
        }
	}
    public void PanelOff2(){
		_panel.SetActive (false);
        if (achievementPanel)
        {
            // Exactly 200 points is enough; scores are written before the points are deducted.
            if (gc.DecorationPoints >= 200)
            {
                gc.UnlockItem_ChooseItem();

                gc.SyncScores_Write();

                gc.DecorationPoints -= 200;
                gc.updateDecorationPointMessage();
            }
            else
            {
                gc.BCGameOverCount = 7;
                AMC.ShowInterstitial();
            }
        }
        
	}
	public void PanelOff(){

        gc.closeCurrentOpenPanel();
    }
}
