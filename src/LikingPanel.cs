/*
 * Plays a position tween and shows the current battle icon when enabled, then plays an alpha tween
 * on request, and closes itself through UIManager once that tween ends.
 */
using UnityEngine;

public class LikingPanel : BasePanelScript
{
    public UISprite sp_talk;
    public UITexture tex_head;
    public TweenPosition tweenHeight;
    public TweenAlpha tweenAlpha;


    public override void OnBaseEnable()
    {
        base.OnBaseEnable();
        tweenHeight.ResetToBeginning();
        tweenHeight.enabled = true;
        // The texture is created from BattleHelper's currentIcon each time the panel is enabled,
        // then sized to its native pixels.
        tex_head.mainTexture = Singleton<TextureManager>.Instance.Create(SingletonUnity<BattleHelper>.Instance.currentIcon);
        tex_head.MakePixelPerfect();
    }

    public void OnShowAlpha()
    {
        tweenAlpha.ResetToBeginning();
        tweenAlpha.enabled = true;
    }

    public void  OnAlphaEnd()
    {
        tweenAlpha.enabled = false;
        tweenHeight.enabled = false;
        // Both tweens are stopped and rewound before closing, so the next enable starts from their
        // first frame.
        tweenAlpha.ResetToBeginning();
        tweenHeight.ResetToBeginning();
        UIManager.mInstance.Close(HudType.LikingPanel, PanelCloseType.None);
    }

    
}
