/*
 * Sets the text to "+score" and invokes DestroyGameObject by name two seconds later.
 */
using BrideRia;
using UnityEngine;
using UnityEngine.Events;

public class ScoreFlyer : BrideRia.MonoBehaviour {

    public TextMesh text;

    public void flyScore(int score)
    {
        text.text = string.Format("+{0}", score);
        Invoke("DestroyGameObject", 2f);
    }
}
