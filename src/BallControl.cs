/*
 * Drives the player ball. Each frame OriginalGame clamps vertical speed, starts a round on the
 * first tap once the menu buttons are hidden, wraps the ball across the background's sides, and
 * ends the round when the ball drops below the background. GameOver resets the physics, shows the
 * start button and pushes the score to GameController and AchievementController. Collisions with
 * OnHit objects raise the score and decoration points. BackGroundDetails, which AspectChanger
 * calls after placing the ball, must run before play, because the wrap and fall bounds come from
 * the values it records.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallControl : MonoBehaviour {

	private GameObject background;

	public GameObject backgroundScrolling;

	public Camera cam;

	private Vector3 camStartPos;

	private Vector2 bgScale;

	private Vector3 bgPos;

	private Vector2 sbgScale;

	private Vector3 sbgPos;

	private Vector3 ballScale;

	private Rigidbody2D rb;

	private int score;
	public GameObject btn;

	public int GameOverCount = 0;

	public GameObject GC;
	private GameController gc;

	private AudioSource AS;

	private Vector3 ballStartPos;

	public Text yourScore;

	public Text bonusPoints;
	public Text rewardPoints;
	public Text globalHighest;

	public GameObject playButton;

	public GameObject adMobAds;
	private AdMobController AMC;

	private Color defaultColour;
	private Sprite defaultSprite;
	private SpriteRenderer sr;

	public GameObject achievementController;
	private AchievementController ac;

	private Quaternion ballStartRotation;

	private bool itemUnlocker; //stops an unlocker from occuring multiple times

	private GameObject ballTrail;

	private Collider2D col;

	[SerializeField]
	private GameObject rewardButton;
	private ChangeColour cc;

	[SerializeField]
	private GameObject ballCounterImage;

	public Text debug;

	private bool gameStarted;

	/// <summary>
	/// Cap on vertical speed in both directions, enforced every frame by RestrictVelocity.
	/// </summary>
	public float maxVelY;

	[SerializeField]
	private GameObject bonusPointPromptPanel;

	public Vector3 BallStartPos {
		set{ ballStartPos = value; }
	}

	// Use this for initialization
	void Start () {
		cc = rewardButton.GetComponent<ChangeColour> ();

		col = this.transform.GetComponent<Collider2D> ();

		// The trail holder is taken to be child 2, and DeathNote takes child 0 as the death sound,
		// so the child order under the ball must keep these positions.
		ballTrail = this.transform.GetChild (2).gameObject;

		rb = GetComponent<Rigidbody2D> ();

		// Gravity stays off until the first tap or StartGame, so the ball rests at its start
		// point.
		rb.gravityScale = 0;
		gameStarted = false;

		score = 0;

		gc = GC.GetComponent<GameController> ();
		AS = GetComponent<AudioSource> ();

		AMC = adMobAds.GetComponent<AdMobController> ();

		ac = achievementController.GetComponent<AchievementController> ();

		sr = GetComponent<SpriteRenderer> ();

		defaultColour = sr.color;
		defaultSprite = sr.sprite;
	}

	/// <summary>
	/// Records the background, scrolling background, camera, rotation and scale used as the
	/// reference for wrapping, falling out and resets.
	/// </summary>
	public void BackGroundDetails (){
		background = GameObject.Find ("Background");

		ballStartRotation = this.transform.rotation;


		bgScale = new Vector2 (background.transform.localScale.x, background.transform.localScale.y);

		bgPos = background.transform.position;

		sbgScale = new Vector2 (backgroundScrolling.transform.localScale.x, backgroundScrolling.transform.localScale.y);

		sbgPos = backgroundScrolling.transform.position;

		camStartPos = cam.transform.position;
		ballScale = this.transform.localScale;
	}
	
	public void DefaultColor(){
		sr.color = defaultColour;
	}

	public void DefaultSprite(){
		sr.sprite = defaultSprite;
	}

	public int Score {
		get{ return score; }
	}

	public bool GameStarted {
		get{ return gameStarted; }
	}

	/// <summary>
	/// Only y is clamped to the range [-maxVelY, maxVelY]. With maxVelY 8, a fall speed of -12
	/// becomes -8, and x is left as it is.
	/// </summary>
	private void RestrictVelocity(){
		Vector2 velocity = rb.velocity;

		if (velocity.y >= maxVelY) {
			rb.velocity = new Vector2 (velocity.x, maxVelY);
		}else if(velocity.y <= -maxVelY){
			rb.velocity = new Vector2 (velocity.x, -maxVelY);
		}
	}

	// Update is called once per frame
	void Update () {
		OriginalGame ();
	}

	private void OriginalGame(){
		RestrictVelocity ();

		// A tap starts the round only while neither btn nor playButton is active, so taps on the
		// menus don't launch the ball.
		if (!gameStarted && !btn.activeSelf && !playButton.activeSelf) {
			if(Input.GetMouseButtonDown(0)){
				gameStarted = true;
				rb.gravityScale = 1;
				rb.position = ballStartPos;
				gc.GetScores ();
			}
		}

			Vector3 ball = this.transform.position;

		// The wrap edges sit at 90% of the half-width. With bgPos.x 0 and bgScale.x 10, passing x
		// 4.5 moves the ball to -4.5 (and the reverse), keeping y and velocity.
		float tolerance = 0.9f;

		if (ball.x > bgPos.x + bgScale.x * tolerance / 2) {
			Vector2 teleportBALL = new Vector2 (bgPos.x - bgScale.x * tolerance / 2, ball.y);
			rb.position = teleportBALL;
		}

		if (ball.x < bgPos.x - bgScale.x * tolerance/2) {
			Vector2 teleportBALL = new Vector2 (bgPos.x + bgScale.x * tolerance / 2, ball.y);
			rb.position = teleportBALL;
		}

		// Decoration points are settled before GameOver, which reads DecorationPoints to reset
		// GameOverCount.
		if (ball.y < bgPos.y - bgScale.y / 2) {
		gameStarted = false;

		SetDecorationPoints ();

		rb.velocity = Vector3.zero;
			rb.angularVelocity = 0;

		this.transform.rotation = ballStartRotation;

			GameOver ();
		}

	}

	private void NewGameStyle(){ //the camera, background and level all jump for this one
		RestrictVelocity ();

		if (!gameStarted && !btn.activeSelf && !playButton.activeSelf) {
			if (Input.GetMouseButtonDown (0)) {
				gameStarted = true;
				rb.gravityScale = 1;
				rb.position = ballStartPos;
				gc.GetScores ();
			}
		}

		Vector3 ball = this.transform.position;

		Vector3 GO = cam.transform.position;

		Vector3 sbg = backgroundScrolling.transform.position;

		float bufferZone = 0.9f;

		//first get the backgrounds position
		Vector3 bgPos = background.transform.position;

		// Instead of moving the ball, this shifts the camera and both backgrounds one background
		// width from their recorded starts. The local bgPos shadows the field, so the edge test
		// follows the moved background.
		if (ball.x > bgPos.x + bgScale.x * bufferZone/2) {
			cam.transform.position = new Vector3 (camStartPos.x + bgScale.x, GO.y, -10);
			backgroundScrolling.transform.position = new Vector3 (sbgPos.x + bgScale.x, sbg.y, 0);
			background.transform.position = new Vector3 (this.bgPos.x + bgScale.x, this.bgPos.y, 0);
		}

		if (ball.x < bgPos.x - bgScale.x * bufferZone/2) {
			cam.transform.position = new Vector3 (camStartPos.x - bgScale.x, GO.y, -10);
			backgroundScrolling.transform.position = new Vector3 (sbgPos.x - bgScale.x, sbg.y, 0);
			background.transform.position = new Vector3 (this.bgPos.x - bgScale.x, this.bgPos.y, 0);
		}

		if (ball.y < bgPos.y - bgScale.y / 2) {
			gameStarted = false;
			// The camera and scrolling background return to their recorded starts before GameOver.
			backgroundScrolling.transform.position = sbgPos;

			cam.transform.position = camStartPos;

			rb.velocity = Vector3.zero;
			rb.angularVelocity = 0;

			this.transform.rotation = ballStartRotation;

			GameOver ();
		}

	}

	/// <summary>
	/// Only the first particle system under the trail holder is played or stopped, and with no
	/// child this does nothing.
	/// </summary>
	public void TrailState(bool on){
		Transform bt = ballTrail.transform;

		if (bt.childCount > 0) {
			Transform child2 = bt.GetChild (0);

			ParticleSystem curTrail = child2.GetComponent<ParticleSystem> ();

			if (on) {
				curTrail.Play ();
			} else {
				curTrail.Stop ();
			}
		}
	}

	private void OfferToUseLife(){
		gc.LivesPanelOn ();
	}

	/// <summary>
	/// Resumes play from the start point with gravity on and the bumpers cleared, keeping the
	/// current score, then writes the scores.
	/// </summary>
	public void LifeUsed(){
		rb.velocity = Vector2.zero;
		rb.position = ballStartPos;
		rb.gravityScale = 1;
		gc.ClearAllBumpers ();
		gameStarted = true;

		gc.SyncScores_Write ();
	}

	/// <summary>
	/// At 200 or more points, one item is unlocked per round and 200 are spent, so 230 becomes 30.
	/// itemUnlocker, cleared in StartGame, blocks repeats. Below 200 the scores are written
	/// instead.
	/// </summary>
	private void SetDecorationPoints(){
			if (gc.DecorationPoints >= 200) {
				if (!itemUnlocker) {
					gc.UnlockItem_ChooseItem ();
					itemUnlocker = true;

					gc.DecorationPoints -= 200;
				}

			} else {
				gc.SyncScores_Write ();
			}

		gc.updateDecorationPointMessage ();
	}

	public void GameOver(){
		
		cc.NextColor ();

		// The collider stays off until StartGame turns it back on, so the ball resting at the
		// start point can't hit anything.
		col.enabled = false;

		gc.PlaceTempAtTop (true);

		DeathNote ();

		btn.SetActive (true);
		rb.velocity = Vector2.zero;
		rb.position = ballStartPos;
		rb.gravityScale = 0;

		gc.ClearAllBumpers ();

		gc.updateScore ();
		gc.UnlockTrails ();

		// The achievements read score after the round, and StartGame only sets it back to zero.
		ac.SetAchievement (score); //places a new achievement if it exists
		ac.DisplayNewAchievement (score);

		gameStarted = false;

		DeathNote();

		// Shows the bonus prompt once when bonus points run out, then clears the flag so it won't
		// show again.
		if (gc.BonusPointsAboveZero && gc.BonusPoints <= 0) {
			bonusPointPromptPanel.GetComponent<HighScorePanel>().PanelOn ();
			gc.BonusPointsAboveZero = false;
		}

		// Once the count reaches 7, an interstitial is requested on each game over until 200 or
		// more decoration points reset the count.
		GameOverCount++;

		if (gc.DecorationPoints >= 200) { 
			GameOverCount = 0;
		}

		if (GameOverCount >= 7) {
			AMC.ShowInterstitial ();
		}

		gc.SetAchievementTags ();
		gc.UpdateNumbers();
	}

	/// <summary>
	/// The death sound plays only while child 0's AudioSource is enabled, so disabling that source
	/// mutes it.
	/// </summary>
	private void DeathNote(){
		AudioSource death = this.transform.GetChild (0).GetComponent<AudioSource> ();

		if (death.enabled) {
			death.Play ();
		}
	}

	/// <summary>
	/// Turns the collider back on, restarts the first trail effect, and clears score and
	/// itemUnlocker before GameController.NewGame runs.
	/// </summary>
	public void StartGame(){
		col.enabled = true;

		Transform bt = ballTrail.transform;

		if (bt.childCount > 0) {

			Transform child2 = bt.GetChild (0);

			ParticleSystem curTrail = child2.GetComponent<ParticleSystem> ();
			curTrail.Play ();

		}

		gc.PlaceTempAtTop (false);
		ballTrail.SetActive (true);
		btn.SetActive (false);
		gameStarted = true;
		itemUnlocker = false;
		rb.gravityScale = 1;
		score = 0;

		gc.NewGame ();
	}

	/// <summary>
	/// Only objects with an OnHit component count. Each hit adds a point and sets NumberOfBumpers
	/// to 0. While BonusPoints remain, a hit gives 3 decoration points and uses one bonus point,
	/// otherwise it gives 1, so 2 bonus points and 4 hits give 3+3+1+1 = 8.
	/// </summary>
	void OnCollisionEnter2D (Collision2D col){

		OnHit OH = col.collider.gameObject.GetComponent<OnHit> ();

		if (OH) {
			if (AS.enabled) {
				AS.Play ();
			} 

			OH.onHit ();
			score++;
			gc.NumberOfBumpers = 0;

			if (gc.BonusPoints > 0) {
				gc.DecorationPoints += 3;
				gc.BonusPoints--;
			} else {
				gc.DecorationPoints ++;
			}

			gc.SetRPSprite ();

			gc.updateDecorationPointMessage ();



		}
	}
}
