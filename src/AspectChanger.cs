using UnityEngine;

public class AspectChanger : MonoBehaviour {

	private Camera self;

	[SerializeField]
	private GameObject ball, tempBall, titleText, ballStartPoint, GC;

	private GameController gc;


	[SerializeField]
	private GameObject backGround;

	[SerializeField]
	private float standardRatio = 0.5859375f;

	private float size = 5f;

	// Use this for initialization
	void Start () {
		gc = GC.GetComponent<GameController> ();
		self = GetComponent<Camera>();

		float curAspect = self.aspect;
		size = self.orthographicSize; //this saves **a** size

		// Scales the view to keep the reference width; at aspect 0.5 and size 5, 5 × 0.5859375 /
		// 0.5 ≈ 5.86.
		float newSize = size * (standardRatio / curAspect);
			
		self.orthographicSize = newSize; //the new size is set, the size saved can be used!

		float ratio = 0;

		// The ratio is always the smaller aspect over the larger, so it is at most 1 and objects
		// only shrink.
		if (curAspect > standardRatio) {
			ratio = standardRatio / curAspect;
		} else if (curAspect <= standardRatio) {
			ratio = curAspect / standardRatio;
		}

		gc.BumperScale = ratio;

		//objects to be resized
		Resize (ball, ratio);
		Resize (tempBall, ratio);
		Resize (titleText, ratio);

		// The top centre of the viewport becomes the ball's start point, at z -1.
		Vector3 newSP = self.ViewportToWorldPoint (new Vector3 (0.5f, 1, self.nearClipPlane));

		ball.transform.position = new Vector3(newSP.x, newSP.y, -1);

		BallControl bc = ball.GetComponent<BallControl> ();
		bc.BallStartPos = ball.transform.position;

		// Must follow the resize and placement so BallControl records the adjusted positions and
		// scales.
		bc.BackGroundDetails ();

	}

	private void Resize (GameObject temp, float ratio){
		temp.transform.localScale = temp.transform.localScale * ratio;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
