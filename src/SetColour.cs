/*
 * Acts as one selectable ball option: selecting it moves the parent's first child onto this button
 * as a marker, and SetBallGraphic also stores this option's index in the GameController.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetColour : MonoBehaviour {
	Image img;
	Sprite spr;
	public GameObject gameController;
	GameController gc;
	Color clr;
	SpriteRenderer tmpBallSR;
	SpriteRenderer ballSR;

	Sprite defaultSprite;

	int index = 0;

	// Use this for initialization
	void Start () {
		Initialise ();
	}
	
	public void Initialise(){
		img = this.GetComponent<Image> ();
		gc = gameController.GetComponent<GameController> ();
		clr = img.color;
		// The first sibling is the marker, so the option at sibling index 2 stores 1.
		index = this.transform.GetSiblingIndex () - 1;
	}

	public void SetBallColour(){
		this.transform.parent.transform.GetChild (0).transform.position = this.transform.position;
	}

	public void SetBallGraphic(){
		gc.BallGraphicIndex = index;
		this.transform.parent.transform.GetChild (0).transform.position = this.transform.position;
	}

	// Update is called once per frame
	void Update () {
	}
}
