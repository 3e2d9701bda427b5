/*
 * Plays background music on one audio source and sound effects on another. On Awake it builds a
 * table of effect clips loaded from Resources/Sounds. PlaySound puts the requested clip on the
 * shared effect source, so a new effect replaces one still playing. The BG methods forward to the
 * music source.
 */
using System.Collections.Generic;
using UnityEngine;

public class MTAudioManager : MonoBehaviour {
    public enum AudioID {
        Button,
        Merged
    }

	public AudioSource bgAudioSource;
    public AudioSource audioSource;
    public Dictionary<AudioID, AudioClip> audios;
    
	void Awake () {
        audios = new Dictionary<AudioID, AudioClip>();
        LoadAudioClip(AudioID.Button, "button");
        LoadAudioClip(AudioID.Merged, "merged");
	}
	
	void Start () {
		
	}

    void Update () {
		
	}

    private void LoadAudioClip(AudioID audioID, string fileName)
    {
        // The `as` cast yields null both for a missing path and for an asset that is not an
        // AudioClip.
        AudioClip clip = Resources.Load(string.Format("Sounds/{0}", fileName)) as AudioClip;
        if (clip == null)
        {
            Debug.LogWarningFormat("Could't find audio file:  '{0}'  at Resources/Sounds", fileName);
            return;
        }
        // A missing clip is never added, so PlaySound later logs a warning for that id instead of
        // failing.
        audios.Add(audioID, clip);
    }

    public void PlaySound(AudioID audioID)
    {
        AudioClip clip;
        if (audios.TryGetValue(audioID, out clip))
        {
            audioSource.clip = clip;
            audioSource.Play();
        } 
        else
        {
            Debug.LogWarningFormat("Can't find audio: {0}", System.Enum.GetName(typeof(AudioID), audioID));
        }
    }

	public void PlayBG() {
		bgAudioSource.Play ();
	}

	public void StopBG() {
		bgAudioSource.Stop ();
	}

	public void PauseBG() {
		bgAudioSource.Pause ();
	}

	public void ResumeBG() {
		bgAudioSource.UnPause ();
	}

}
