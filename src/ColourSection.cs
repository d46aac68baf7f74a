/*
 * Runs the style menu's colour and graphic pages. SetColour and SetGraphic look up a child of the
 * matching container by index and apply its SetColour component. Unlock shows or hides the options
 * by unlock state and score, and ToggleViews switches between the two pages.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColourSection : MonoBehaviour {

	public GameObject GC;
	private GameController gc;

	public GameObject switcher;

	public GameObject AllStyleOptions, colours, notUnlocked, graphics;

	private GameObject backing;

	public Image buttonActiveSprite;
	public GameObject lockedBadge;

	public Sprite defaultSprite;
	public Sprite buttonActive;

	// Use this for initialization
	void Start () {
		gc = GC.GetComponent<GameController> ();
	}

	/// <summary>
	/// cCode is a child index, so it must lie within the container's child count. Initialise runs
	/// before the colour is applied.
	/// </summary>
	public void SetColour(int cCode){
		colours.transform.GetChild (cCode).GetComponent<SetColour> ().Initialise ();
		colours.transform.GetChild (cCode).GetComponent<SetColour> ().SetBallColour ();
	}

	public void SetGraphic(int cCode){
		graphics.transform.GetChild (cCode).GetComponent<SetColour> ().Initialise ();
		graphics.transform.GetChild (cCode).GetComponent<SetColour>().SetBallGraphic ();
	}

	public void Unlock(bool unlock, int score){
		if (unlock) {
			AllStyleOptions.SetActive (true);
			notUnlocked.SetActive (false);
			
			// Scores of 60 or more make the switcher button clickable and hide the locked badge,
			// while an unlock with 59 keeps the badge. Nothing here makes the switcher unclickable
			// again.
			if (score >= 60) {
				switcher.GetComponent<Button> ().interactable = true;
				switcher.GetComponent<Button> ().image.overrideSprite = buttonActive;

				lockedBadge.SetActive (false);
			} else {
				lockedBadge.SetActive (true);
			}
		} else {
			AllStyleOptions.SetActive (false);
			notUnlocked.SetActive (true);
		}
	}

	public Vector3 getColourBackingCoord(int index){
		return colours.transform.GetChild(index).transform.position;
	}

	public Vector3 getGraphicsBackingCoord(int index){
		return graphics.transform.GetChild (index).transform.position;
	}

	public void SetBackings(){
	}

	public void ToggleViews(){
		// Exactly one page is active after each call, and when graphics is hidden it becomes the
		// one shown.
		if (graphics.activeSelf) {
			graphics.SetActive (false);
			colours.SetActive (true);
		} else {
			graphics.SetActive (true);
			colours.SetActive (false);
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
