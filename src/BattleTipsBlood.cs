/*
 * Health bar floating over a followed transform. OnShow sets the target fraction and subscribes
 * SetRecover. While isMove is set, Update repositions the bar each frame and runs actionBlood,
 * which eases both bars toward finalValue and starts the fade once they settle. A zero target,
 * whether passed in or forced when the followed transform is gone, leads Update to call OnClose,
 * which resets the bar and removes its id from TipsBloodManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BattleTipsBlood : BattleTipsBase
{
    public TweenAlpha tweenAlpha;
    public UISprite blood;
    public UISprite blood_bg;
    public UISlider bloodSlider;
    public UISlider blood_bgSlider;
    public UISprite shieldBlood;

    /// <summary>
    /// Slider fractions; OnShow clamps negatives to 0 but does not clamp values above 1.
    /// </summary>
    public float currentValue=1;
    public float finalValue=1;
    public float currentBgValue=1;
    Vector3 worldPos;

    /// <summary>
    /// Per-second lerp rates: the trailing background bar eases at 7 and the front bar at 0.1.
    /// </summary>
    public float SmoothBgMove = 7;
    public float SmoothMove = 0.1f;

    public ActionDelegate actionBlood;
    public float waitTime = 0.4f;
    /// <summary>
    /// World-space height above followTran; the height overload replaces it with height + 0.2.
    /// </summary>
    float offset = 5f;

    Transform followTran;
    bool isMove;

    float shieldValue;
    float currentShieldValue;

    public override void OnClose()
    {
        Reset();

        currentValue = 1;
        finalValue = 1;
        currentBgValue = 1;
        bloodSlider.value = 1;
        blood_bgSlider.value = 1;
        tran.position = Vector3.one * 2000;
        gameObject.SetActive(false);
        TipsBloodManager.Instance.Remove(id);

        actionBlood = null;
        isMove = false;
    }
    public override void OnShow(Transform _followTran,  float _currentValue, float _finalValue)
    {
        if (_finalValue < 0) _finalValue = 0;
        if(_currentValue <0)_currentValue = 0;
        // A background at exactly 1 marks a fresh bar, which is how OnClose leaves it. The front
        // then jumps to the target and the background starts at the old value, so going from 0.8
        // to 0.5 leaves a 0.3 trailing strip. Otherwise only the target moves.
        if (blood_bgSlider.value == 1f)
        {
            currentBgValue = _currentValue;
            blood_bgSlider.value = _currentValue;

            finalValue = _finalValue;
            currentValue = finalValue;
            bloodSlider.value = _finalValue;
        }
        else
        {
            finalValue = _finalValue;
        }

        followTran = _followTran;
        // Cleared before adding, so SetRecover is subscribed once however often OnShow repeats.
        actionBlood = null;
        actionBlood += SetRecover;
        isMove = true;

    }
    public void OnShow(Transform _followTran, float height,  float _currentValue, float _finalValue,AvatarType avatarType = AvatarType.PLAYER)
    {
        Reset();
        if (avatarType == AvatarType.PLAYER)
        {
            blood.spriteName = "green tiao";
            blood_bg.spriteName = "green tiao jianjin";
        }else
        {
            blood.spriteName = "red tiao";
            blood_bg.spriteName = "red tiao jianjin";
        }
        OnShow(_followTran, _currentValue, _finalValue);
        offset = height + 0.2f;
    }
    public void Reset()
    {
        tweenAlpha.enabled = false;
        tweenAlpha.ResetToBeginning();
    }
    public void SetPosition()
    {
       Vector3 pos = followTran.position;
       pos.y += offset;
         // 坐标转换
        worldPos = CameraObject.Instance.mCamera.WorldToScreenPoint(pos);
        // Back to world space under the UI camera, with z zeroed onto the UI plane.
        worldPos = GameManager.Instance.uiCamera.ScreenToWorldPoint(worldPos);
        worldPos.z = 0f;
        tran.position = worldPos;

    }
    public void SetRecover()
    {
        currentValue = Mathf.Lerp(currentValue, this.finalValue, Time.deltaTime * SmoothMove);

        currentBgValue = Mathf.Lerp(currentBgValue, this.finalValue, Time.deltaTime * SmoothBgMove);
        // Keeps the trailing bar from dropping below the front bar.
        if (currentBgValue < currentValue) currentBgValue = currentValue;

        //设置血槽的值
        bloodSlider.value = currentValue;
        blood_bgSlider.value = currentBgValue;

        if (Mathf.Abs(currentValue - finalValue) < 0.005f && Mathf.Abs(currentBgValue - finalValue) < 0.005f)
        {
            currentValue = finalValue;
            currentBgValue = finalValue;
            bloodSlider.value = finalValue;
            blood_bgSlider.value = finalValue;
            actionBlood = null;
            SetAlpha();
        }
    }
    public void SetAlpha()
    {
        actionBlood = null;
        tweenAlpha.enabled = true;
        tweenAlpha.ResetToBeginning();
    }
   

    private void Update()
    {
        if (!isMove) return;
        // Closes as soon as the trailing bar is within 0.1 of zero, before any fade.
        if(finalValue == 0)
        {
            if (currentBgValue < 0) currentBgValue = 0;
            if (Mathf.Abs(currentBgValue - finalValue) < 0.1f)
            {
                OnClose();
                return;
            }
        }
        if (followTran == null)
        {
            // With the target lost, forcing 0 drains the bar, which then closes on a later frame.
            finalValue = 0;
        }
        else
        {
            SetPosition();
        }
        if (actionBlood != null)
            actionBlood();
    }
}
