/*
 * Handles Facebook sign-in. Awake starts SDK initialization and disables the component until
 * InitCallback turns it back on. If a session already exists, or after a successful login, it
 * stores the user ID and requests the first name through a Graph call answered in LoginCallback2.
 * It also swaps each of the three login buttons for its logout button, closes the confirmation
 * panel and asks PlayerData to sync. Logout reverses the button swap, and OnHideUnity pauses game
 * time while the SDK's interface covers the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook;
using Facebook.Unity;

public class FacebookLogin : MonoBehaviour {

	[SerializeField]
	private GameObject gameController;
	private PlayerData pd;

	[SerializeField]
	private Button fbLoginButton;
	[SerializeField]
	private GameObject loginBtnGO, logoutBtnGO, loginBtnGOSettings, logoutBtnGOSettings, loginBtnGOHome, logoutBtnGOHome;
	[SerializeField]
	private GameObject fbConfirmPanel;
	private HighScorePanel fbhsp;

	[SerializeField]
	private Text fbDebugText;

	private string fbName = string.Empty;
	private string fbID = string.Empty;

	public string FB_Name{
		get{ return fbName; } 
	}

	public string FB_Id{
		get{ return fbID; }
	}

	/// <summary>
	/// The user ID is read from the current token at once, while the name arrives later through
	/// LoginCallback2.
	/// </summary>
	public void RefreshPlayerAttributes (){
		AccessToken accessTokenR = AccessToken.CurrentAccessToken;
		fbID = accessTokenR.UserId;

		FB.API("/me?fields=first_name", HttpMethod.GET, LoginCallback2);
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void Awake (){
		pd = gameController.GetComponent<PlayerData> ();

		fbhsp = fbConfirmPanel.GetComponent<HighScorePanel> ();
		FB.Init (InitCallback, OnHideUnity);
		// Keeps Update from running until InitCallback turns the component back on.
		enabled = false;
	}

	void InitCallback () {
		enabled = true;

		if (FB.IsLoggedIn) { //fb has already logged in
			FB.Mobile.RefreshCurrentAccessToken(null);
			RefreshPlayerAttributes();

			loginBtnGO.SetActive(false);
			logoutBtnGO.SetActive(true);

			loginBtnGOSettings.SetActive(false);
			logoutBtnGOSettings.SetActive(true);

			loginBtnGOHome.SetActive(false);
			logoutBtnGOHome.SetActive(true);

			fbhsp.PanelOff();

			pd.SyncPlayerData();
		}
	}

	void OnHideUnity (bool isGameShown){
		if (!isGameShown) {
			// A timeScale of 0 freezes physics and scaled-time waits while the game is hidden.
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
	}

	void onInitComplete (){
		Debug.Log ("ready");
	}

	public void Login (){
		var perms = new List<string> (){ "public_profile" };
		FB.LogInWithReadPermissions (perms, AuthCallback);
	}

	public void Logout(){
		FB.LogOut ();

		loginBtnGO.SetActive(true);
		logoutBtnGO.SetActive(false);

		loginBtnGOSettings.SetActive(true);
		logoutBtnGOSettings.SetActive(false);

		loginBtnGOHome.SetActive(true);
		logoutBtnGOHome.SetActive(false);
	}

	void AuthCallback(ILoginResult result){
		if (FB.IsLoggedIn) {
			loginBtnGO.SetActive(false);
			logoutBtnGO.SetActive(true);

			loginBtnGOSettings.SetActive(false);
			logoutBtnGOSettings.SetActive(true);

			loginBtnGOHome.SetActive(false);
			logoutBtnGOHome.SetActive(true);

			fbhsp.PanelOff ();

			AccessToken accessToken = AccessToken.CurrentAccessToken;
			Debug.Log (accessToken.UserId);
			fbID = accessToken.UserId;

			// Logs each granted permission for debugging.
			foreach (string perm in accessToken.Permissions) {
				Debug.Log (perm);
			}

			FB.API("/me?fields=first_name", HttpMethod.GET, LoginCallback2);

			pd.SyncPlayerData();
		} else {
			Debug.Log ("User cancelled login");
		}
	}

	void LoginCallback2(IGraphResult result){
		// Reads first_name from the raw JSON, so FB_Name stays empty until this callback has run.
		IDictionary dict = MiniJSON.Json.Deserialize (result.RawResult) as IDictionary;
		fbName = dict ["first_name"].ToString ();
	}
}
