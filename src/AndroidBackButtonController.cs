using UnityEngine;

public class AndroidBackButtonController : MonoBehaviour {

	public GameObject[] highScorepanels, settingsPanels;

	public GameObject GC;
	private GameController gc;

	// Use this for initialization
	void Start () {
		gc = GC.GetComponent<GameController> ();
	}
	
	// Update is called once per frame
	void Update () {

		//check for back button first
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (gc.AdRunning) {
				gc.AdRunning = false;
			} else {
				gc.closeCurrentOpenPanel ();
			}
		}
	}
}
