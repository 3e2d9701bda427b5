/*
 * Plays the assigned clip through the shared audio manager when the Button on this object is
 * clicked, but only if effects are enabled. A missing clip only logs a warning.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BrideRia
{
    public class EfxButton : MonoBehaviour
    {
        public AudioClip audioClip;
        Button button;

        public override void OnStart ()
        {
            button = GetComponent<Button> ();
            button.onClick.AddListener (OnClick);
        }

        void OnClick ()
        {
            if (audioClip == null) {
                Debug.LogWarning ("Should Set EfxButton AudioClip First!");
                return;
            }

			if (Game.audioManager.efxEnabled)
            {
                Game.audioManager.PlayEfx (audioClip);
            }
        }
    }
}
