/*
 * Controls a bumper that stays fixed until hit, then falls under gravity and destroys itself once
 * below the background's bottom edge. At start it scales itself by GameController's BumperScale,
 * makes its body kinematic and sets a fixed collider size.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OnHit : MonoBehaviour
{
	
	GameObject background;
	Vector2 bgScale;
    Vector3 bgPos;
    Vector3 ballScale;

	Rigidbody2D rb;
    BoxCollider2D col;
    
	/// <summary>
	/// Set by onHit; onHitFiller drops the bumper the same way but leaves this false.
	/// </summary>
	public bool isFalling = false;


    int index;

    public int Index {
        get
        {
            return index;
        }

        set
        {
            index = value;
        }
    }
	GameObject gameController;
	GameController gc;

    public void setGameController(GameObject gc)
    {
        gameController = gc;
    }

	void Start ()
	{
        

        background = GameObject.Find("Background");
		gc = GameObject.Find("GameController").GetComponent<GameController>();

		// Multiplies rather than assigns, so the object's own scale stays as the base.
		transform.localScale = transform.localScale * gc.BumperScale;

		bgScale = new Vector2(background.transform.localScale.x, background.transform.localScale.y);
		bgPos = background.transform.position;
		rb = GetComponent<Rigidbody2D>();
		rb.isKinematic = true;

        col = transform.GetComponent<BoxCollider2D>();
        col.size = new Vector2(.14f, .1f);
    }

    public void onHitFiller()
    {
        rb.isKinematic = false;
        GetComponent<Rigidbody2D>().gravityScale = 1;
    }

	public void onHit ()
	{
		rb.isKinematic = false;
		GetComponent<Rigidbody2D>().gravityScale = 1;
		isFalling = true;
	}
	
	
	void Update ()
	{
		// The bottom edge is the background's centre minus half its y scale, treating scale as
		// height; e.g. a centre of 0 and a scale of 10 give -5.
		if (transform.position.y < bgPos.y - bgScale.y / 2) {
			Destroy(gameObject);
		}
	}
	
	
}
