/*
 * Gradient heal text with the same cycle as the critical variant. The show sets text, colours,
 * position and unit scale, rewinds and enables the four tweens, and lets the alpha tween's finish
 * call OnClose. OnClose is a new virtual member, so code holding a BattleTipsBase reference
 * reaches the empty base OnClose instead.
 */
using UnityEngine;
public class BattleTipsTreatmentFont : BattleTipsBase
{ 
   public TweenAlpha tweenAlpha;
   public TweenAlpha tweenEaseInAlpha;
   public TweenTransform tweenTransform;
    public TweenScale tweenScale;
	public UILabel lbInfo;
	
    public virtual void OnShow(Vector3 pos, string info, Color colortop, Color colorbottom)
    {
        lbInfo.text = info;
        transform.position = pos;
        lbInfo.gradientTop = colortop;
        lbInfo.gradientBottom = colorbottom;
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
    /// Public entry for closing before the fade ends.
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
