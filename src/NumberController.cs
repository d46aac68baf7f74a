/*
 * Renders integers as rows of digit sprites inside four score panels. Each public method picks one
 * panel and hands it to UpdateNumbers. That method clears the panel's children and adds one Image
 * per digit, taking sprites from the numbers array by digit value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NumberController : MonoBehaviour
{
    [SerializeField] Sprite[] numbers;
    [SerializeField] GameObject yourScorePanel;
    [SerializeField] GameObject yourHighestScorePanel;
    [SerializeField] GameObject globalHighestScorePanel;
    [SerializeField] GameObject RP_Until;


    // Start is called before the first frame update
    void Start()
    {

    }

    void UpdateNumbers(GameObject panel, int number)
    {
        // Children are collected first and then destroyed. Destroy takes effect at the end of the
        // frame, so the old digits stay children until then.
        List<GameObject> children = new List<GameObject>();
        if (panel.transform.childCount > 0)
        {
            for (int i = 0; i < panel.transform.childCount; i++)
            {
                children.Add(panel.transform.GetChild(i).gameObject);
            }
        }

        foreach (GameObject obj in children)
        {
            Destroy(obj);
        }

        String numberString = number.ToString();
        foreach (var c in numberString)
        {
            // Each character is parsed as a digit, so numbers must hold sprites for 0 to 9 in
            // order; e.g. 405 adds sprites 4, 0 and 5. A minus sign from negative input throws a
            // FormatException.
            int k = Convert.ToInt16(c.ToString());
            Sprite spr = numbers[k];
            GameObject obj = new GameObject();
            obj.AddComponent<Image>();
            obj.GetComponent<Image>().overrideSprite = spr;
            // Passing false keeps the new object's local values, so the panel's layout decides
            // placement.
            obj.transform.SetParent(panel.transform, false);
        }
    }

    public void YourScore(int score)
    {
        UpdateNumbers(yourScorePanel, score);

    }

    public void YourHighestScore(int score)
    {
        UpdateNumbers(yourHighestScorePanel, score);
    }

    public void GlobalHighestScore(int score)
    {
        UpdateNumbers(globalHighestScorePanel, score);
    }

    public void RP_Until_Next(int score)
    {
        UpdateNumbers(RP_Until, score);
    }
    // Update is called once per frame
    void Update()
    {

    }


}
