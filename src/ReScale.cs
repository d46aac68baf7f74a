using UnityEngine;

public class ReScale : MonoBehaviour {

	// Use this for initialization
	void Start () {
       // Resets any scale inherited from a prefab or layout to 1 on every axis.
       transform.localScale = new Vector3(1, 1, 1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
