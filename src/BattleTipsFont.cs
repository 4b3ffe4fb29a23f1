/*
 * Floating battle text with two show variants: a solid colour and a top-to-bottom gradient. Each
 * resets scale, moves the label to pos, enables and rewinds all four tweens, and gives OnClose to
 * the alpha tween as its finish callback, so the text hides itself when the fade ends.
 */
using UnityEngine;
public class BattleTipsFont : BattleTipsBase
{ 
   public TweenAlpha tweenAlpha;
   public TweenAlpha tweenEaseInAlpha;
   public TweenTransform tweenTransform;
    public TweenScale tweenScale;
	public UILabel lbInfo;

    public virtual void OnShow(Vector3 pos, string info, Color color)
    {
        lbInfo.text = info;
        transform.position = pos;
        lbInfo.color = color;
        // Unit scale is restored before the scale tween restarts.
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
    public void Disable()
    {
        OnClose();
    }

   /// <summary>
   /// Declared without override, so a call through BattleTipsBase does not reach it. It rewinds
   /// three tweens and leaves tweenScale to be rewound by the next OnShow.
   /// </summary>
   public virtual void OnClose()
    {
        tweenAlpha.enabled = true;
        tweenTransform.enabled = true;
        tweenScale.enabled = true;
        tweenEaseInAlpha.enabled = true;
        tweenAlpha.ResetToBeginning();
        tweenEaseInAlpha.ResetToBeginning();
        tweenTransform.ResetToBeginning();
        gameObject.SetActive(false);
    }
}
