using UnityEngine;

/// <summary>
/// Holds a sprite reference for other components to read.
/// </summary>
public class SpriteHolder : MonoBehaviour {

	public Sprite spr;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
