using UnityEngine;

public class OpenFullHighScores : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OpenHighScores()
    {
        // Opens the leaderboard page in the system browser.
        Application.OpenURL("https://scores.example/smallball/highscores");
    }
}
