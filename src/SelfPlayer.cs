/*
 * Runs a ball that plays by itself within the background's bounds. Each frame it caps vertical
 * speed and wraps the ball between the side edges. It drops a random bumper under the ball once
 * per pass below the background's centre, and returns the ball to the top edge once it passes the
 * bottom. The background's scale, captured in Start, is treated as its width and height in world
 * units.
 */
using UnityEngine;

public class SelfPlayer : MonoBehaviour {
	[SerializeField]
	GameObject[] bumpers;
	GameObject background;

	Vector3 camStartPos;

	Vector2 bgScale;
	Vector3 bgPos;

	Vector2 sbgScale;
	Vector3 sbgPos;

	Vector3 ballScale;

	Rigidbody2D rb;
	int score = 0;

	[SerializeField]
	GameObject mainBall;
	BallControl bc;

	Vector3 ballStartPos;
	Collider2D col;
	Quaternion ballStartRotation;

	bool itemUnlocker = false;

	GameObject ballTrail;

	GameObject curBumper;

	void Start(){
		col = GetComponent<Collider2D>();
		bc = mainBall.GetComponent<BallControl>();
		// Needs at least three children; the third one is kept as the trail.
		ballTrail = transform.GetChild(2).gameObject;
		background = GameObject.Find ("Background");
		ballStartPos = this.transform.position;
		ballStartRotation = this.transform.rotation;
		bgScale = new Vector2 (background.transform.localScale.x, background.transform.localScale.y);
		bgPos = background.transform.position;
		ballScale = this.transform.localScale;
		rb = GetComponent<Rigidbody2D> ();
	}

	public float maxVelY;
	void RestrictVelocity () {
		Vector2 velocity = rb.velocity;
		// With maxVelY 8, a y velocity of 12 becomes 8 and -12 becomes -8, while x is kept.
		if (velocity.y >= maxVelY) {
			rb.velocity = new Vector2 (velocity.x, maxVelY);
		} else if (velocity.y <= -maxVelY) {
			rb.velocity = new Vector2 (velocity.x, -maxVelY);
		}
	}

	void PlaceBumperAI(Vector3 ballPos) {
		if (curBumper) {
			Destroy (curBumper);
		}
		int index = GetCurrentIndex (bumpers);
		curBumper = Instantiate (bumpers [index]);
		// The new bumper sits 0.25 units under the ball at z -1, and the previous one is destroyed
		// first, so only one stays in play.
		curBumper.transform.position = new Vector3 (ballPos.x, ballPos.y - 0.25f, -1);
	}

	int GetCurrentIndex(GameObject[] array) {
		return Random.Range(0, array.Length);
	}

	bool globalShouldFall;
	public void PlaceAtTop(bool shouldFall) {
		globalShouldFall = shouldFall;
		Vector3 ballPos = this.transform.position;
		// Puts the ball on the background's top edge, bgPos.y plus half of bgScale.y; shouldFall
		// true turns gravity back on, while false hides the ball and removes its bumper.
		rb.position = new Vector2 (ballPos.x, bgPos.y + bgScale.y / 2);
		rb.gravityScale = 0f;
		rb.velocity = Vector3.zero;

		if (!shouldFall) {
			rb.angularVelocity = 0f;
			this.gameObject.SetActive (false);

			if (curBumper) {
				Destroy (curBumper);
			}
		} else if (shouldFall) {
			rb.gravityScale = 1f;
			this.gameObject.SetActive (true);
		}
	}
		
	void Update(){

		OriginalGame();

	}

	void OriginalGame() {
		RestrictVelocity ();

		Vector3 ballPos = this.transform.position;

		float limitOffset = 1f;
		// Horizontally Infinite Checker
		if (ballPos.x > bgPos.x + ((bgScale.x * limitOffset) / 2)) {
			Vector2 tempScale = new Vector2 (bgPos.x - ((bgScale.x * limitOffset) / 2), ballPos.y);
			rb.position =tempScale;
		}
		// If going too Left, move Right
		if (ballPos.x < bgPos.x - ((bgScale.x * limitOffset) / 2)) {
			Vector2 tempScale = new Vector2 (bgPos.x + ((bgScale.x * limitOffset) / 2), ballPos.y);
			rb.position = tempScale;
		}

		// Vertically Infinite Checker
		if(ballPos.y < bgPos.y){
			// reset is set again only while the ball is above the centre, so one bumper is placed
			// per descent.
			if (reset) {
				reset = false;
				PlaceBumperAI (ballPos);
			}
		}else if (ballPos.y > bgPos.y){
			reset = true;
		}

		if(ballPos.y < bgPos.y - bgScale.y / 2){
			PlaceAtTop (true);
		}
	}

	bool reset = false;

	// The ball's collision with platforms
	private void OnCollisionEnter2D(Collision2D col){
		OnHit script = col.collider.gameObject.GetComponent<OnHit> ();
		if(script){
			script.onHitFiller ();
		}
	}
}
