/*
 * Deactivates its object once it falls below the bottom edge of the object named Background, whose
 * position and scale are read once in Start.
 */
using UnityEngine;

public class DestroySelf : MonoBehaviour {

	private GameObject background;
	private Vector2 bgScale;
	private Vector3 bgPos;
	private Vector3 ballScale;
	private Rigidbody2D rb;

	// Use this for initialization
	void Start () {
		background = GameObject.Find ("Background");

		bgScale = new Vector2 (background.transform.localScale.x, background.transform.localScale.y);
		bgPos = background.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		// With the background at y 0 and a y scale of 10, the object hides once it drops below y
		// -5.
		if (transform.position.y < bgPos.y - bgScale.y / 2) {
			gameObject.SetActive (false);
		}
	}
}
