/*
 * Shows a text tip inside objContainer. A hover press shows it with the alpha tween held at its
 * start, while a plain Show restarts the tween from the beginning. Close stops the tween and hides
 * the container.
 */
using UnityEngine;

public class AutoFightTips : MonoBehaviour
{
    public UILabel lb_Info;
    public TweenAlpha tweenAlpha;

    public GameObject objContainer;
    public void Show(bool isHover, string info)
    {
        if (isHover)
        {
            tweenAlpha.ResetToBeginning();
            tweenAlpha.enabled = false;
            lb_Info.text = info;
            objContainer.SetActive(true);
        }
        else
        {
            Show(info);
        }
    }

    public void Show(string info)
    {
        objContainer.SetActive(true);
        lb_Info.text = info;
        tweenAlpha.enabled = true;
        tweenAlpha.ResetToBeginning();
    }
    public void Close()
    {
        tweenAlpha.enabled = false;
        tweenAlpha.ResetToBeginning();
        objContainer.SetActive(false);
    }
}
