/*
 * Links the sound-effect and music toggles to the Mute component and the GameController.
 * toggleSoundManual applies stored 0/1 states to both the audio and the toggles, while toggleSFX
 * and toggleMusic read a toggle, apply it and store it as 0 or 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsController : MonoBehaviour {

	public GameObject SC;
	Mute sc;

	public GameObject sfxToggle;
	public GameObject musicToggle;
	public GameObject GC;
	GameController gc;

	Toggle sfxToggleScript;
	Toggle musicToggleScript;

	// Use this for initialization
	void Start () {
		sc = SC.GetComponent<Mute> ();
		sfxToggleScript = sfxToggle.GetComponent<Toggle> ();
		musicToggleScript = musicToggle.GetComponent<Toggle> ();
		gc = GC.GetComponent<GameController> ();
	}

	public void toggleSoundManual(int sfxState, int musicState){
		bool sfx = IntToBool (sfxState);
		bool music = IntToBool (musicState);

		sc.SoundEffectState (sfx);
		sc.MusicState (music);

		sfxToggleScript.isOn = sfx;
		musicToggleScript.isOn = music;
	}
	int BoolToInt (bool b){
		int n = 0;
		if (b) {
			n = 1;
		}
		return n;
	}

	bool IntToBool(int i){
		bool b = false;
		// Only 1 maps to true; 0, negative or any other value reads as off.
		if (i == 1) {
			b = true;
		}
		return b;
	}

	public void toggleSFX(){
		bool sfx = sfxToggleScript.isOn;
		sc.SoundEffectState (sfx);
		gc.updateSFXState(BoolToInt(sfx));
	}

	public void toggleMusic(){
		bool music = musicToggleScript.isOn;
		sc.MusicState (music);
		gc.updateMusicState(BoolToInt(music));
	}
	// Update is called once per frame
	void Update () {
	
	}
}
