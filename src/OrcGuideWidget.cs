/*
 * Shows a guide tip with an optional full-screen mask and an optional animated pointer. initUi
 * places the pointer by world position and initUi2D by local position. Only initUi stores the
 * mask-click callback; initUi2D leaves whatever callback was stored before. A click on the mask
 * runs that callback when it is non-null and otherwise does nothing.
 */
using UnityEngine;

public class OrcGuideWidget : SingletonUnity<OrcGuideWidget>
{
    public UILabel Lbl_content;
    public GameObject Spr_mask_bg;
    public TweenPosition tp_sprite;
    public GameObject click_tip;
    private Callback clickMaskCallback;

    void Start()
    {
        UIEventListener.Get(Spr_mask_bg).onClick = MaskOnClickHandler;
    }
    public void initUi(string newTip,bool showMask,bool showClickTip,Vector3 clickTipPosition,Callback pClickMaskCallback=null)
    {
        if (showMask)
        {
            Spr_mask_bg.SetActive(true);
        }
        else
        {
            Spr_mask_bg.SetActive(false);
        }
        changeData(newTip);
        // Disables the tween component on tp_sprite, so it no longer animates while this tip is
        // shown.
        tp_sprite.enabled = false;
        initClickTip(showClickTip, clickTipPosition);
        clickMaskCallback = pClickMaskCallback;
    }

    public void initUi2D(string newTip, bool showMask, bool showClickTip, Vector3 clickTip2DPosition)
    {
        if (showMask)
        {
            Spr_mask_bg.SetActive(true);
        }
        else
        {
            Spr_mask_bg.SetActive(false);
        }
        changeData(newTip);
        tp_sprite.enabled = false;
        initClickTip2D(showClickTip, clickTip2DPosition);
    }

    private void initClickTip(bool showClickTip, Vector3 clickTipPosition)
    {
        if (showClickTip)
        {
            click_tip.SetActive(true);
            click_tip.transform.position = clickTipPosition;
            // The current local position is added onto the tween's existing from and to values,
            // which makes the bob relative to the new spot; each call adds onto whatever those
            // values already hold.
            click_tip.GetComponent<TweenPosition>().from += click_tip.transform.localPosition;
            click_tip.GetComponent<TweenPosition>().to += click_tip.transform.localPosition;
        }
        else
        {
            click_tip.SetActive(false);
        }
    }

    private void initClickTip2D(bool showClickTip, Vector3 clickTip2DPosition)
    {
        if (showClickTip)
        {
            click_tip.SetActive(true);
            click_tip.transform.localPosition = clickTip2DPosition;
            click_tip.GetComponent<TweenPosition>().from += click_tip.transform.localPosition;
            click_tip.GetComponent<TweenPosition>().to += click_tip.transform.localPosition;
        }
        else
        {
            click_tip.SetActive(false);
        }
    }

    public void changeData(string newTip)
    {
        Lbl_content.text = newTip;
    }

    private void MaskOnClickHandler(GameObject target)
    {
        if (clickMaskCallback != null)
        {
            clickMaskCallback();
        }
    }
}
