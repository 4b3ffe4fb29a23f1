/*
 * Two-part banner around a text label, reached through the SingletonUnity base. Play shows it with
 * both tweens stopped at their start and both parts at the origin. EndShow acts only after Play
 * and before Close, and starts both tweens from the beginning. Close hides the banner and stops
 * the tweens.
 */
using UnityEngine;

public class BigSkillTalk : SingletonUnity<BigSkillTalk>
{
    public TweenPosition tweenTop;
    public TweenPosition tweenBottom;
    public UILabel lb_info;

    public GameObject objRoot;

    bool isShow;

    public Transform tranTop;
    public Transform tranBottom;

    public void Play(string info) {
        objRoot.SetActive(true);
        tweenTop.ResetToBeginning();
        tweenTop.enabled = false;
        tweenBottom.ResetToBeginning();
        tweenBottom.enabled = false;
        lb_info.text = info;
        isShow = true;
        tranTop.localPosition = Vector3.zero;
        tranBottom.localPosition = Vector3.zero;
    }

    public void EndShow() {
        if (isShow == false)
        {
            return;
        }

        if (objRoot != null)
        {
            tweenTop.enabled = true;
            tweenTop.ResetToBeginning();
            tweenBottom.enabled = true;
            tweenBottom.ResetToBeginning();
        }
    }

    public void Close() {
        isShow = false;
        objRoot.SetActive(false);
        tweenTop.ResetToBeginning();
        tweenTop.enabled = false;
        tweenBottom.ResetToBeginning();
        tweenBottom.enabled = false;
    }
}
