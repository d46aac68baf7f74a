/*
 * Measures a template icon's rect size and position at start, and can fill this object with copies
 * of the template laid out in a five-column grid.
 */
using UnityEngine;

public class LoadAllStyles : MonoBehaviour {

    public GameObject iconFiller;

    float w;
    float h;
    float posX;
    float posY;

    /// <summary>
    /// Number of copies DisplayAllIcons2 creates.
    /// </summary>
    int iconCount = 200;
	// Use this for initialization
	void Start () {
        RectTransform rt = iconFiller.transform.GetComponent<RectTransform>();
        w = rt.rect.width;
        h = rt.rect.height;
        posX = rt.position.x;
        posY = rt.position.y;

        Debug.Log(string.Format("w: {0}, h: {1}, posX: {2}, posY: {3}",w,h,posX,posY));
		
	}

    void DisplayAllIcons2()
    {
        int col = 0;
        int row = 0;
        for (int i = 0; i < iconCount; i++)
        {
            GameObject obj = Instantiate(iconFiller);
            obj.transform.SetParent(this.transform, false);

            // Columns step two template widths to the right; rows step 1.5 heights downward from 6
            // * posY.
            obj.transform.localPosition = new Vector3(posX + w * col * 2, (6 * posY) - (h * row * 1.5f), -1);

            // col runs 0 to 4 before wrapping, so 200 icons fill 40 rows; e.g. icon 7 lands at col
            // 2, row 1.
            if (col < 4)
            {
                col++;
            }
            else
            {
                col = 0;
                row++;
            }

        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
