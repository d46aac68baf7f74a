using UnityEngine;

/// <summary>
/// Each public method opens the credit page for one asset in the default browser.
/// </summary>
public class CreditLinks : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void AchievementSound(){
		Application.OpenURL ("https://assetstore.unity.com/packages/audio/sound-fx/free-casual-game-sfx-pack-54116");
	}

	public void LogoFont(){
		Application.OpenURL ("http://www.1001fonts.com/maassslicer-font.html");
	}

	public void AsapFont(){
		Application.OpenURL ("https://www.fontsquirrel.com/fonts/asap");
	}

}
