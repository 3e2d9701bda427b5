/*
 * Shows a "+N" reward popup. ShowTips clones a prefab, places it at the origin of the default
 * canvas and plays the AwardTips animation. OnAnimationFinished must run when that animation ends.
 * It hides the popup and destroys it if destroyAfterShow was set.
 */
using BrideRia;
using UnityEngine;
using UnityEngine.UI;

public class MTAwardTips : BrideRia.MonoBehaviour {
    public Text text;
    public bool destroyAfterShow;

    public void Show(int award)
    {
        gameObject.SetActive(true);
        text.text = string.Format("+{0}", award);
        var animator = GetComponent<Animator>();
        animator.Play("AwardTips");
    }

    public void OnAnimationFinished()
    {
        gameObject.SetActive(false);
        if (destroyAfterShow)
        {
            Destroy(gameObject);
        }

    }

    public static MTAwardTips ShowTips(GameObject prefab, int award, bool destroyAfterShow)
    {
        GameObject goShowTips = Instantiate(prefab);
        goShowTips.SetActive(true);
        // Parenting under the canvas lets the UI Text render, and the zero localPosition then
        // places it at the canvas origin.
        goShowTips.transform.SetParent(UI.DefaultCanvas().transform);
        goShowTips.transform.localPosition = Vector2.zero;
        MTAwardTips tips = goShowTips.GetComponent<MTAwardTips>();
        tips.destroyAfterShow = destroyAfterShow;
        tips.Show(award);
        return tips;
    }


}
