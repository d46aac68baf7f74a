/*
 * Switches game audio on and off by enabling or disabling AudioSource components: the ball's hit
 * sound, the death sound on its first child, the background music and an achievement sound.
 * ToggleAll flips a global mute flag but touches only the sound groups whose GameController
 * setting is 1. SoundEffectState and MusicState set a group directly, whatever the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mute : MonoBehaviour {
	public GameObject ball;
	public GameObject background;
	public GameObject button;
    public GameObject achievementSound;

	AudioSource hitSource;
	AudioSource deathSource;
    AudioSource musicSource;
    AudioSource achievementSource;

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
		// The ball's first child must carry the death AudioSource, and the button's first child a
		// Text.
		hitSource = ball.GetComponent<AudioSource>();
		deathSource = ball.transform.GetChild(0).GetComponent<AudioSource>();
        musicSource = background.GetComponent<AudioSource>();
        achievementSource = achievementSound.GetComponent<AudioSource>();
		buttonTxt = button.transform.GetChild(0).GetComponent<Text>();
		muted = false;

        gc = GC.GetComponent<GameController>();
        btn = button.GetComponent<Image>();
	}

    public void SoundEffectState(bool state)
    {
        hitSource.enabled = state;
        deathSource.enabled = state;
        achievementSource.enabled = state;
    }

    public void MusicState(bool state)
    {
        musicSource.enabled = state;
    }
	
	//allows the user to toggle all sounds
	public void ToggleAll(){
        // The flag is read before it flips: leaving mute shows mutedSprite, while entering mute
        // shows unmutedSprite and sets the label to "Mute".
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
        
        // Groups whose setting isn't 1 are left as they are, so unmuting won't turn them back on.
        if (gc.SFXState == 1)
        {
            hitSource.enabled = !muted;
            deathSource.enabled = !muted;
            achievementSource.enabled = !muted;
        }
        if (gc.MusicState == 1)
        {
            musicSource.enabled = !muted;
        }
        
	}

	// Update is called once per frame
	void Update () {
        
	}
}
