/*
 * Icon tip with two modes. The (pos, iconName) show swaps the sprite and restarts the alpha and
 * height tweens. The fly-to show turns those off and moves the icon from pos to flyToPos with the
 * position tween. OnClose re-enables and rewinds the alpha and height tweens.
 */
using UnityEngine;



public class BattleTipsIcon : BattleTipsBase{

    public UISprite spriteIcon;
    public TweenAlpha tweenAlpha;
    public TweenHeight tweenHeight;
    public TweenPosition tweenPosition;

    public override void OnShow(Vector3 pos, string iconName)
    {
        base.OnShow(pos, iconName);

        spriteIcon.spriteName = iconName;
        tweenAlpha.enabled = true;
        tweenAlpha.ResetToBeginning();
        tweenHeight.enabled = true;
        tweenHeight.ResetToBeginning();
    }
    public override void OnShow(Vector3 pos, Vector3 flyToPos, string IconName)
    {
        base.OnShow(pos, flyToPos, IconName);

        tweenAlpha.enabled = false;
        tweenHeight.enabled = false ;
        tweenPosition.enabled = true;
        tweenPosition.from = pos ;
        tweenPosition.to = flyToPos;
        tweenPosition.ResetToBeginning();

    }


    public override void OnClose()
    {
        base.OnClose();
        tweenAlpha.enabled = true;
        tweenAlpha.ResetToBeginning();
        tweenHeight.enabled = true;
        tweenHeight.ResetToBeginning();
    }
}
