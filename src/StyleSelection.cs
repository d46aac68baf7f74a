using UnityEngine;

/// <summary>
/// Put on each icon button. It turns the button's grid position back into an index for
/// StyleController.
/// </summary>
public class StyleSelection : MonoBehaviour {

    private StyleController sc;
    public int styleType;
    //0 = bodies
    //1 = accessories
    //2 = hats

	// Use this for initialization
	void Start () {
        sc = GameObject.Find("StyleController").GetComponent<StyleController>();
	}

    public void setStyle() {
        // The page's sibling index counts from 1, because the template content is child 0. Slot 5
        // on the page at child 2 gives 5 + 1 * 20 = 25.
        sc.setStyle(styleType, transform.GetSiblingIndex() + (transform.parent.GetSiblingIndex() - 1) * 20);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
