/*
 * Holds a static Highscore value shared across the app.
 */
using UnityEngine;

public class CloudVariables : MonoBehaviour {

	public CloudVariables(){}

	public static int Highscore{ get; set; }

}
