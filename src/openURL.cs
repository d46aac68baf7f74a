using UnityEngine;
using UnityEngine.SceneManagement;



public class openURL : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
	
	}

	public void OpenIt () {
        // Opens a fixed page in the system browser.
        Application.OpenURL ("http://google.com");
	}
	
	// Update is called once per frame
	void Update () {

	}
}
