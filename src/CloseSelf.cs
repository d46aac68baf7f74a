using UnityEngine;

public class CloseSelf : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Hides the parent, so this must be a direct child of the panel it closes.
	/// </summary>
	public void Close (){
		transform.parent.gameObject.SetActive (false);
	}
}
