/*
 * Pages through the children of this transform one at a time, updating a "Page N" label and hiding
 * the left or right arrow at either end.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionPages : MonoBehaviour {

    int curPage;
    Text txt;
    GameObject right;
    GameObject left;
    [SerializeField] GameObject selector; 
	public void NextPage(){ ChangePage(1);}
	public void PrevPage(){ ChangePage(-1);}
	
	/// <summary>
	/// curPage starts at 0; the last page is childCount - 2, e.g. with 5 children pages run 0 to 3,
	/// labelled Page 1 to Page 4. There is no bounds check here, so callers rely on the hidden
	/// arrows.
	/// </summary>
	void ChangePage( int direction ){
		transform.GetChild(curPage).gameObject.SetActive(false);
        curPage+=direction;
        if(curPage == 0) {
			left.SetActive(false);
			right.SetActive(true);
		} else if(curPage == transform.childCount - 2) {
			right.SetActive(false);
			left.SetActive(true);
		} else {
			right.SetActive(true);
            left.SetActive(true);
        }
		transform.GetChild(curPage).gameObject.SetActive(true);
		txt.text = string.Format ("Page {0}", curPage + 1);
	}

	void Start () {

		// The selector's children must be ordered label, right arrow, left arrow.
		txt = selector.transform.GetChild(0).GetComponent<Text>();
		right = selector.transform.GetChild(1).gameObject;
		left = selector.transform.GetChild(2).gameObject;
	}
	
	void Update () {
	
	}
}
