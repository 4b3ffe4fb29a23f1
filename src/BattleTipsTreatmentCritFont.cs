/*
 * Gradient text for critical heals. OnShow writes the label, moves it to pos at unit scale,
 * enables and rewinds the alpha, ease-in alpha, transform and scale tweens, and makes OnClose the
 * alpha tween's finish callback. OnClose rewinds them once more and hides the object, so the next
 * show plays from the start.
 */
using UnityEngine;
public class BattleTipsTreatmentCritFont : BattleTipsBase
{ 
   public TweenAlpha tweenAlpha;
   public TweenAlpha tweenEaseInAlpha;
   public TweenTransform tweenTransform;
    public TweenScale tweenScale;
	public UILabel lbInfo;
	
    public virtual void OnShow(Vector3 pos, string info, Color colortop, Color colorbottom)
    {
        lbInfo.text = info;
        lbInfo.gradientTop = colortop;
        lbInfo.gradientBottom = colorbottom;
        transform.position = pos;
        tran.localScale = Vector3.one;
        tweenAlpha.enabled = true;
        tweenEaseInAlpha.enabled = true;
        tweenTransform.enabled = true;
        tweenScale.enabled = true;
        tweenAlpha.ResetToBeginning();
        tweenEaseInAlpha.ResetToBeginning();
        tweenTransform.ResetToBeginning();
        tweenScale.ResetToBeginning();

        tweenAlpha.SetOnFinished(OnClose);
    }
    /// <summary>
    /// Closes early by the same path the fade uses.
    /// </summary>
    public void Disable()
    {
        OnClose();
    }

    public virtual void OnClose()
    {
        tweenAlpha.enabled = true;
        tweenTransform.enabled = true;
        tweenScale.enabled = true;
        tweenEaseInAlpha.enabled = true;
        tweenAlpha.ResetToBeginning();
        tweenEaseInAlpha.ResetToBeginning();
        tweenTransform.ResetToBeginning();
        tweenScale.ResetToBeginning();
        gameObject.SetActive(false);
    }
}
