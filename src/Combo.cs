/*
 * Shows a combo count that removes itself. ShowCombo turns the object on and picks a number
 * sprite, clamped into the sprite array. At or past the last sprite index it plays "max", and from
 * 5 up it turns on the particles. remove then destroys the object three seconds later.
 */
using BrideRia;
using UnityEngine;

public class Combo : BrideRia.MonoBehaviour {

    public Sprite[] numberSprites;
    public SpriteRenderer numberRender;
    public Animator animator;
    public GameObject particle;

    public void ShowCombo(int n)
    {
        this.gameObject.SetActive(true);
        numberRender.sprite = this.getSprite(n);
        // With 11 sprites the last index is 10, so counts of 10 or more play "max" and all show
        // sprite 10.
        if (n >= this.numberSprites.Length - 1)
        {
            animator.Play("max");
        }
        if (n >= 5)
        {
            particle.SetActive(true);
        }
        this.Invoke("remove", 3f);
    }

    Sprite getSprite(int n)
    {
        if (n > this.numberSprites.Length - 1)
        {
            n = this.numberSprites.Length - 1;
        }
        if (n < 0)
        {
            n = 0;
        }
        return this.numberSprites[n];
    }

    public void remove()
    {
        Destroy(this.gameObject);
    }
}
