/*
 * Turns horizontal touch swipes into page turns for the inventory. A right swipe asks the active
 * area's InventoryButtonSet to page right and a left swipe asks it to page left. When that call
 * returns true, the script steps to the neighbouring area and tells the StyleController to switch
 * windows. Vertical swipes are ignored.
 */
using UnityEngine;

public class SwipeScript : MonoBehaviour {

	public enum listOfItems { balls, accessories, hats, trails }

	Vector2 fingerStartPos = Vector2.zero;
	GameObject[] scrollAreas;
	float minSwipeDist = 50f;
	float maxSwipeTime = 0.5f;
	float fingerStartTime = 0.0f;
	bool isSwipe = false;
	GameObject currentActiveArea;
	[SerializeField] GameObject styleController;
	StyleController styleC;

	int numberOfAreas;
	int currentAreaIndex;

	/// <summary>
	/// Sets the area by child index without notifying the StyleController.
	/// </summary>
	public void setActiveArea (int activeArea) {
		currentActiveArea = transform.GetChild(activeArea).gameObject;
		currentAreaIndex = activeArea;
	}

	// Use this for initialization
	void Start () {
		styleC = styleController.GetComponent<StyleController> ();
		// The last child is not treated as a scroll area.
		numberOfAreas = transform.childCount - 1;
		scrollAreas = new GameObject[numberOfAreas];
		for (int i = 0; i < numberOfAreas; i++) {
			scrollAreas [i] = transform.GetChild (i).gameObject;
		}
		currentActiveArea = scrollAreas [0];
	}

	void ChangeCurrentArea(){
		styleC.changeWindow (currentAreaIndex);
	}

	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0) {
			foreach (Touch touch in Input.touches) {
				switch (touch.phase) {
				case TouchPhase.Began:
					isSwipe = true;
					// Each Began touch overwrites the one shared start time and position.
					fingerStartTime = Time.time;
					fingerStartPos = touch.position;
					break;
				case TouchPhase.Canceled:
					isSwipe = false;
					break;
				case TouchPhase.Ended:
					float gestureTime = Time.time - fingerStartTime;
					float gestureDist = (touch.position - fingerStartPos).magnitude;
					// A swipe must end within 0.5 seconds and travel more than 50 pixels; going
					// from (100,200) to (40,210) in 0.3 seconds covers about 61 pixels, x
					// dominates, and the sign of -60 makes it a left swipe.
					if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist) {
						Vector2 direction = touch.position - fingerStartPos;
						Vector2 swipeType = Vector2.zero;

						if (Mathf.Abs (direction.x) > Mathf.Abs (direction.y)) {
							swipeType = Vector2.right * Mathf.Sign (direction.x);
						} else {
							swipeType = Vector2.up * Mathf.Sign (direction.y);
						}

						if (swipeType.x != 0.0f) {
							if (swipeType.x > 0.0f) {
								bool fill = currentActiveArea.GetComponentInChildren<InventoryButtonSet>().PageSwipeRight();
								if (fill) {
									if ((currentAreaIndex - 1) >= 0) {
										currentAreaIndex--;
										currentActiveArea = scrollAreas [currentAreaIndex];
										ChangeCurrentArea ();
									}
								}
							} else {
								bool fill = currentActiveArea.GetComponentInChildren<InventoryButtonSet>().PageSwipeLeft();
								if (fill) {
									if ((currentAreaIndex + 1) < (numberOfAreas - 1)) {
										currentAreaIndex++;
										currentActiveArea = scrollAreas [currentAreaIndex];
										ChangeCurrentArea ();
									}
								}
							}
						}
					}
					break;
				}
			}
		}
	}
}
