/*
 * Icon-and-label tip placed at a world position and then lifted by a local Y offset. The
 * model-based show scales the cached prefab durations of the alpha and transform tweens by
 * speed_percent. The other shows play the alpha tween, and the seven-argument one can also run
 * tweenBattleOver. OnClose parks the tip off screen, rewinds every tween, turns the transform
 * tweens off and deactivates the object.
 */
using UnityEngine;

public class BattleTipsIconLeft : BattleTipsBase
{
    public TweenAlpha tweenAlpha;
    public TweenHeight tweenHeight;
    public TweenTransform tweenTransform;
    public TweenTransform tweenBattleOver;
    public UISprite icon_Sprite;
    public UILabel ui_label;

    float orignal_duration;
    float tran_duration;

    public override void OnBaseAwake()
    {
        base.OnBaseAwake();
        // Cached once, so each speed_percent scaling starts from the prefab value instead of
        // compounding: 1.2 s with speed_percent 0.5 gives 0.6 s on every show.
        orignal_duration = tweenAlpha.duration;
        tran_duration = tweenTransform.duration;
    }
    public override void OnShow(IconLeftModel iconLeftModel)
    {
        tran.position = iconLeftModel.pos;

        // The offset is applied in local space after the world placement, so offsetY is measured
        // in the parent's units.
        Vector3 temp_pos = tran.localPosition;
        temp_pos.y += iconLeftModel.offsetY;
        tran.localPosition = temp_pos;

        icon_Sprite.spriteName = iconLeftModel.iconString;
        ui_label.text = iconLeftModel.info;
        ui_label.gradientTop = iconLeftModel.top_color;
        ui_label.gradientBottom = iconLeftModel.bottom_color;

        tweenAlpha.enabled = true;
        tweenAlpha.duration = orignal_duration * iconLeftModel.speed_percent;
        tweenAlpha.ResetToBeginning();

        tweenTransform.enabled = true;
        tweenTransform.duration = tran_duration * iconLeftModel.speed_percent;
        tweenTransform.ResetToBeginning();
    }

    public override void OnShow(Vector3 pos,string info,string iconName, Color _topColor, Color _bottomColor)
    {
        base.OnShow(pos, iconName, info);
        tran.position = pos;

        icon_Sprite.spriteName = iconName;
        ui_label.text = info;
        ui_label.gradientTop = _topColor;
        ui_label.gradientBottom = _bottomColor;
        tweenAlpha.duration = orignal_duration;

        tweenAlpha.enabled = true;
        tweenAlpha.ResetToBeginning();
    }
    public override void OnShow(Vector3 pos, string info, string iconName, Color _topColor, Color _bottomColor, float offset,bool isMove)
    {
        base.OnShow(pos, iconName, info);
        tran.position = pos;

        Vector3 temp_pos = tran.localPosition;
        temp_pos.y += offset;
        tran.localPosition = temp_pos;

        if (isMove)
        {
            tweenBattleOver.enabled = true;
            tweenBattleOver.ResetToBeginning();
            // Multiplying by 1 keeps whatever duration the previous show left, which may be
            // speed-scaled; only the else branch restores the cached one.
            tweenAlpha.duration *= 1f;
        }
        else
        {
            tweenAlpha.duration = orignal_duration;
        }

        icon_Sprite.spriteName = iconName;
        ui_label.text = info;
        ui_label.gradientTop = _topColor;
        ui_label.gradientBottom = _bottomColor;
        tweenAlpha.enabled = true;
        tweenAlpha.ResetToBeginning();
    }

    public override void OnClose()
    {
        // Parked at (1000, 1000, 1000) before being hidden.
        tran.position = Vector3.one * 1000;
        
        tweenAlpha.enabled = true;
        tweenAlpha.ResetToBeginning();
        tweenTransform.ResetToBeginning();
        tweenTransform.enabled = false;

        tweenBattleOver.ResetToBeginning();
        tweenBattleOver.enabled = false;
        gameObject.SetActive(false);
        base.OnClose();
    }
}
