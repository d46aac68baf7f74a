/*
 * Passes this button's computed accessory index to the scene's StyleController, with style type 1.
 */
using UnityEngine;

public class AccessorySelection : MonoBehaviour {

	private StyleController sc;

	// Use this for initialization
	void Start () {
		sc = GameObject.Find ("StyleController").GetComponent<StyleController> ();
	}
	
	public void setStyle(){
		// Sibling 3 under a parent at sibling 2 gives 3 + (2 - 1) * 20 = 23.
		sc.setStyle (1, (this.transform.GetSiblingIndex() + (this.transform.parent.GetSiblingIndex() - 1) * 20)); //1 for accessories
	}

}
