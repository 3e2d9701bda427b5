/*
 * Mute toggle: flips the global AudioListener volume between 0 and 1 and swaps the sprite to
 * match. Any nonzero volume counts as on.
 */
using UnityEngine;
using UnityEngine.UI;

public class MTSoundButton : MonoBehaviour {
    public Image imgBtnBG;
	public Sprite sprSoundOn;
	public Sprite sprSoundOff;

	void Start () {
		imgBtnBG.sprite = AudioListener.volume == 0 ? sprSoundOff : sprSoundOn;
	}
	
	void Update () {
		
	}

	public void OnClick ()
	{
		if (AudioListener.volume == 0) {
			AudioListener.volume = 1;
		} else {
			AudioListener.volume = 0;
		}
		imgBtnBG.sprite = AudioListener.volume == 0 ? sprSoundOff : sprSoundOn;
	}


}
