using UnityEngine;
using UnityEngine.UI;

public class Mute : MonoBehaviour {
	public GameObject ball;
	public GameObject background;
	public GameObject button;
    public GameObject achievementSound;

	AudioSource as1;
	AudioSource as2;
    AudioSource as3;
    AudioSource as4;

    public GameObject GC;
    GameController gc;
    Text buttonTxt;
    public Sprite mutedSprite;
    public Sprite unmutedSprite;

    Image btn;

    bool muted;

    public bool Muted
    {
        get
        {
            return muted;
        }
    }
    // Use this for initialization
    void Awake () {
		as1 = ball.GetComponent<AudioSource>();
		as2 = ball.transform.GetChild(0).GetComponent<AudioSource>();
        as3 = background.GetComponent<AudioSource>();
        as4 = achievementSound.GetComponent<AudioSource>();
		buttonTxt = button.transform.GetChild(0).GetComponent<Text>();
		muted = false;

        gc = GC.GetComponent<GameController>();
        btn = button.GetComponent<Image>();
	}

    /// <summary>
    /// Sound effects cover both ball sources and the achievement sound; music is only the
    /// background source.
    /// </summary>
    public void SoundEffectState(bool state)
    {
        as1.enabled = state;
        as2.enabled = state;
        as4.enabled = state;
    }

    public void MusicState(bool state)
    {
        as3.enabled = state;
    }
	
	//allows the user to toggle all sounds
	public void ToggleAll(){
        if (muted)
        {
            //Currently muted
            btn.sprite = mutedSprite;
        }
        else
        {
            //Currently unmuted
            buttonTxt.text = "Mute";
            btn.sprite = unmutedSprite;
        }
        
        muted = !muted;
        
        if (gc.SFXState == 1)
        {
            as1.enabled = !muted;
            as2.enabled = !muted;
            as4.enabled = !muted;
        }
        if (gc.MusicState == 1)
        {
            as3.enabled = !muted;
        }
        
	}

	// Update is called once per frame
	void Update () {
        
	}
}
