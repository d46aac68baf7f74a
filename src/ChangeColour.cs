/*
 * Moves a UI image through five fixed colours, one per NextColor call, wrapping at the end, and
 * holds a coroutine that shakes the element after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChangeColour : MonoBehaviour {

	private Image img;
	private Color[] clrs = new Color[]{Color.cyan, Color.yellow, Color.magenta, Color.green, Color.white};
	private int curClr;

	[SerializeField]
	private GameObject star;

	//shaking
	private Vector3 startPos;
	private RectTransform rt;

	// Use this for initialization
	void Start () {
		img = this.GetComponent<Image> ();
		// Starting at the last index makes the first NextColor wrap to 0, so cyan shows first.
		curClr = clrs.Length - 1;

		//shaking
		rt = GetComponent<RectTransform>();
		startPos = rt.position;
	}

	IEnumerator Vibrate(){
		bool toggle = false;

		// Waits three seconds, then swaps between 0.5 units either side of the start every half
		// second for ten steps before putting the element back.
		for(int i=0; i < 3; i++){
			yield return new WaitForSeconds (1);
		}

		for (float i = 0; i < 5f; i+=0.5f) {
			
				if (toggle) {
					rt.position = new Vector3 (startPos.x + 0.5f, startPos.y, -1);
				} else {
					rt.position = new Vector3 (startPos.x - 0.5f, startPos.y, -1);
				}

				toggle = !toggle;

			yield return new WaitForSeconds (0.5f);
		}

		rt.position = startPos;
	}
	
	public void NextColor (){
		curClr++;

		if (curClr == clrs.Length) {
			curClr = 0;
		}

		img.color = clrs [curClr];
	}

	
	// Update is called once per frame
	void Update () {
		
	}
}
