/*
 * Pauses a ball's particle effect while the ball is inside this trigger and resumes it on exit.
 * The effect is the first child of the ball's third child; if that third child has no children,
 * the ball is ignored.
 */
using UnityEngine;

public class ParticleHider : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D other)
    {

        if (other.gameObject.tag == "ball")
        {

            Transform ts = other.transform.GetChild(2);
            if (ts.childCount > 0)
            {
                ParticleSystem ps = ts.GetChild(0).GetComponent<ParticleSystem>();
                // Stop halts emission until the matching Play in OnTriggerExit2D.
                ps.Stop();
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "ball")
        {

            Transform ts = other.transform.GetChild(2);
            if (ts.childCount > 0)
            {
                ParticleSystem ps = ts.GetChild(0).GetComponent<ParticleSystem>();

                ps.Play();
            }
        }
    }
}
