/*
 * Floating number with a solid-colour or a gradient show. Each variant writes the label, moves it
 * to pos, enables and rewinds the alpha, ease-in alpha, transform and scale tweens, and sets
 * OnClose as the alpha tween's finish callback, so the number hides itself once the fade
 * completes.
 */
using UnityEngine;
public class BattleTipsNumber : BattleTipsBase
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
        // localScale is not reset here, unlike in BattleTipsFont.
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
    /// Declared virtual rather than override, so only calls through this type or through the tween
    /// callback reach it. It rewinds all four tweens before deactivating.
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
        tweenScale.ResetToBeginning();
        gameObject.SetActive(false);
    }
}
