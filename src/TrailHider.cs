using UnityEngine;

/// <summary>
/// Empty behaviour. Its Start and Update have no bodies and do nothing.
/// </summary>
public class TrailHider : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
