/*
 * Handles a click on one option in a picker: destroys every option under its parent, including
 * itself, hides the picker container, then tells GameController which index to unlock and that the
 * picker is closed.
 */
using UnityEngine;

public class SelectDecoration : MonoBehaviour
{

    GameObject GC;
    GameController gc;
    public int index;
    // Start is called before the first frame update
    void Start()
    {
        GC = GameObject.Find("GameController");
        gc = GC.GetComponent<GameController>();
    }

    public void Clicked()
    {
        GameObject parent = transform.parent.gameObject;

        for(int i = 0; i < parent.transform.childCount; i++)
        {
            Destroy(parent.transform.GetChild(i).gameObject);
        }

        parent.transform.parent.gameObject.SetActive(false);

        // Destroy is deferred, so this object still makes these calls in the same frame.
        gc.unlockSelected(index);
        gc.ItemPickerOpen = false;
        gc.UnlockedItemCount();

    }
}
