/*
 * Displays one numbered tile: SetupByNumber loads its normal and selected backgrounds,
 * ChangeStatus switches animation state and sprites, and EnterWarning shows a danger light in Drop
 * mode. Numbers above 9 are stones and share the artwork for index 0.
 */
using UnityEngine;
using DG.Tweening;
using BrideRia;
using System;

public class MTTile : Tile {

    public enum Status
    {
        Normal,
        Selected,
        Shake
    }

    public SpriteRenderer sprBG;
    public Animator animator;
    public int number;
    public bool selected;

    public GameObject goLight;
    public SpriteRenderer sprRenderLight;
    public Sprite sprLightNormal;
    public Sprite sprLightSelected;
    public Sprite sprLightStone;

    private Sprite sprNormal;
    private Sprite sprSelected;

    public bool isDropMode;

    public override void OnStart()
    {
        base.OnStart();

        selected = false;
    }

    public void SetupByNumber(int number)
    {
        this.number = number;

        // Any number above 9 loads the index 0 textures.
        int n = this.number > 9 ? 0 : this.number;

        // 背景
        Texture2D texture = Resources.Load<Texture2D>(string.Format("Sprites/Tiles/tile_{0}", n));
        // The sprite spans the whole texture with a centred pivot.
        sprNormal = Sprite.Create(texture, new Rect(new Vector2(0, 0), new Vector2(texture.width, texture.height)), new Vector2(0.5f, 0.5f));

        Texture2D textureSelected = Resources.Load<Texture2D>(string.Format("Sprites/Tiles/tile_selected_{0}", n));
        sprSelected = Sprite.Create(textureSelected, new Rect(new Vector2(0, 0), new Vector2(textureSelected.width, textureSelected.height)), new Vector2(0.5f, 0.5f));

        sprBG.sprite = sprNormal;
    }

    public void ChangeStatus(Status status)
    {
        // Without an animator nothing changes, not even the sprites.
        if(animator != null)
        {
            animator.Play(Enum.GetName(typeof(Status), status));
        
            // Only the Selected status shows the selected background; Normal and Shake share the
            // normal one.
            sprBG.sprite = status == Status.Selected ? sprSelected : sprNormal;

            if(isDropMode)
            {
                // Stones always show the stone light, whatever the status.
                if (number > 9)
                {
                    sprRenderLight.sprite = sprLightStone;
                }
                else
                {
                    sprRenderLight.sprite = status == Status.Selected ? sprLightSelected : sprLightNormal;
                }
            }
        }
    }

    public void EnterWarning(bool warning)
    {
        // Pop mode tiles never show the warning light.
        if(!isDropMode)
        {
            return;
        }
        // Stones switch to the stone light before the light object is shown or hidden.
        if (number > 9)
        {
            sprRenderLight.sprite = sprLightStone;
        }

        goLight.SetActive(warning);
    }
}
