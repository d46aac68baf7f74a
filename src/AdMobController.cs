/*
 * Holds the SimpleAds component on the same object, found in Start, and forwards interstitial
 * requests to it.
 */
using UnityEngine;

public class AdMobController : MonoBehaviour {

	private bool adRanSuccessfully = false;
	private bool isHidden = false;

	private bool adShown = false;

	public GameObject gameController;
	private GameController gc;

	[SerializeField]
	private GameObject ballController;
	private BallControl bc;

	private SimpleAds SA;

	// Use this for initialization
	void Start () {
		SA = this.GetComponent<SimpleAds> ();
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// SA is only assigned in Start, so this must not run before Start.
	/// </summary>
	public void ShowInterstitial (){
		SA.ShownAnAd_Skippable ();
	}

	public void showAds(){
	}
}
