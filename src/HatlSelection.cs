/*
 * Passes a clicked selection to the scene's StyleController, computing its index from this
 * object's place in the hierarchy.
 */
using UnityEngine;

public class HatlSelection : MonoBehaviour
{
    StyleController sc;
    // Start is called before the first frame update
    void Start()
    {
        sc = GameObject.Find("StyleController").GetComponent<StyleController>();
    }

    public void setStyle()
    {
        // Index = sibling index + (parent's sibling index - 1) * 20; e.g. child 2 under parent
        // index 3 gives 2 + 2 * 20 = 42.
        sc.setStyle(2, transform.GetSiblingIndex() + (transform.parent.GetSiblingIndex() -1) * 20);
    }

    public void setTrail()
    {
        sc.setStyle(3,transform.GetSiblingIndex());
    }


}
