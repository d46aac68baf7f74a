/*
 * Passes this button's computed ball index to the scene's StyleController, with style type 0.
 */
using UnityEngine;

public class BallSelection : MonoBehaviour {

	private StyleController sc;

	// Use this for initialization
	void Start () {
		sc = GameObject.Find ("StyleController").GetComponent<StyleController> ();
	}
	
	public void setStyle(){
		// Sibling 5 under a parent at sibling 1 gives 5 + 0 = 5.
		sc.setStyle (0, (this.transform.GetSiblingIndex() + (this.transform.parent.GetSiblingIndex() - 1) * 20)); //0 for balls
	}
}
