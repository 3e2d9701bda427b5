/*
 * Plays its configured effect through Game's shared audio manager when PlayAudio is called.
 */
using UnityEngine;

public class MTAudioPlay : MonoBehaviour {
    public MTAudioManager.AudioID audioID;

	public void PlayAudio() {
        Game.audioManager.PlaySound(audioID);
    }
}
