/*
 * Pages through the children of a sibling content field, where child 0 is not a page and children
 * 1 to pageCount are the pages. Each move keeps a "current/total" label and the left and right
 * buttons in step. The button handlers PageForward and PageBack and the two swipe methods share
 * this logic, but the swipe methods also report whether the move was refused. After any successful
 * move only the current page child is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryButtonSet : MonoBehaviour
{

    GameObject contentFieldParent;
    GameObject contentField;

    /// <summary>
    /// 1-based; valid values run from 1 to pageCount.
    /// </summary>
    int currentPage = 1;
    int pageCount;
    Button leftButton;
    Button rightButton;

    Text buttonSetText;
    // Use this for initialization
    void Start()
    {
        contentFieldParent = transform.parent.gameObject;
        contentField = contentFieldParent.transform.GetChild(0).gameObject;
        // Child 0 of the content field is left out of the count, e.g. 4 children give 3 pages.
        // With only child 0, pageCount is 0, the label reads 1/0 and every move is refused.
        pageCount = contentField.transform.childCount - 1;

        buttonSetText = transform.GetChild(2).GetComponent<Text>();
        buttonSetText.text = string.Format("{0}/{1}", currentPage, pageCount);

        rightButton = transform.GetChild(0).GetComponent<Button>();
        leftButton = transform.GetChild(1).GetComponent<Button>();
        // Paging starts on page 1, so back is disabled; with a single page, forward is disabled
        // too.
        leftButton.interactable = false;
        if (pageCount == 1)
        {
            rightButton.interactable = false;
        }

    }

    /// <summary>
    /// A right swipe moves back one page (increment -1). Returns true without changing anything
    /// when already on page 1.
    /// </summary>
    public bool PageSwipeRight()
    {
        bool stop = false;

        int increment = -1;

        if (currentPage + increment >= 1)
        {
            
            currentPage += increment;
            if (currentPage == 1)
            {
                leftButton.interactable = false;
            }
            else
            {
                leftButton.interactable = true;
            }

            if (currentPage == pageCount)
            {
                rightButton.interactable = false;
            }
            else
            {
                rightButton.interactable = true;
            }
            // The loop covers indices 0 to pageCount, so child 0 is deactivated along with every
            // page except the current one.
            for (int i = 0; i < pageCount + 1; i++)
            {
                if (i == currentPage)
                {
                    contentField.transform.GetChild(i).gameObject.SetActive(true);

                }
                else
                {
                    contentField.transform.GetChild(i).gameObject.SetActive(false);
                }
            }

            buttonSetText.text = string.Format("{0}/{1}", currentPage, pageCount);
        }
        else
        {
            stop = true;
        }
        return stop;
    }

    /// <summary>
    /// A left swipe moves forward one page. Returns true without changing anything when already on
    /// the last page.
    /// </summary>
    public bool PageSwipeLeft()
    {
        bool stop = false;

        int increment = 1;

        if (currentPage + increment <= pageCount)
        {
            currentPage += increment;
            if (currentPage == 1)
            {
                leftButton.interactable = false;
            }
            else
            {
                leftButton.interactable = true;
            }

            if (currentPage == pageCount)
            {
                rightButton.interactable = false;
            }
            else
            {
                rightButton.interactable = true;
            }
            for (int i = 0; i < pageCount + 1; i++)
            {
                if (i == currentPage)
                {
                    contentField.transform.GetChild(i).gameObject.SetActive(true);

                }
                else
                {
                    contentField.transform.GetChild(i).gameObject.SetActive(false);
                }
            }

            buttonSetText.text = string.Format("{0}/{1}", currentPage, pageCount);
        }
        else
        {
            stop = true;
        }
        return stop;
    }

    public void PageForward()
    {
        changePage(1);
    }

    public void PageBack()
    {
        changePage(-1);
    }

    /// <summary>
    /// Same update as the swipe methods, but a move outside 1 to pageCount is silently ignored
    /// instead of reported.
    /// </summary>
    void changePage(int increment)
    {
        
        // E.g. on page 3 of 3, PageForward tests 4 <= 3, which fails, so nothing changes.
        if(currentPage + increment > 0 && currentPage + increment <= pageCount)
        {
            currentPage += increment;
            if (currentPage == 1)
            {
                leftButton.interactable = false;
            }
            else
            {
                leftButton.interactable = true;
            }

            if (currentPage == pageCount)
            {
                rightButton.interactable = false;
            }
            else
            {
                rightButton.interactable = true;
            }
            for (int i = 0; i < pageCount + 1; i++)
            {
                if (i == currentPage)
                {
                    contentField.transform.GetChild(i).gameObject.SetActive(true);

                }
                else
                {
                    contentField.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            
            buttonSetText.text = string.Format("{0}/{1}", currentPage, pageCount);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
