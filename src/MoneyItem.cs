/*
 * Shows one reward row of diamonds and gold. When the multiplier is above 1, the gold moves into a
 * separate crit label next to its rounded multiplier. DoTween, called after ChangeData, hides the
 * mask and can add a scale pop.
 */
using UnityEngine;
using System;

public class MoneyItem : MonoBehaviour
{
    public UISprite Spr_Mask;

    public UILabel Lab_Diamond;
    public UILabel Lab_Gold;
    public UILabel Lab_GoldCrit;
    public UILabel Lab_Crit;

    public void ChangeData(int diamond, int gold, float critTimes)
    {
        Spr_Mask.gameObject.SetActive(true);

        Lab_Diamond.text = diamond + string.Empty;
        // A multiplier of 2.37 shows "x2.4". A value of 1 or below uses the plain gold label, and
        // the labels not in use are emptied.
        if (critTimes > 1)
        {
            Lab_GoldCrit.text = gold + string.Empty;
            Lab_Crit.text = "x" + (float)Math.Round(critTimes, 1);

            Lab_Gold.text = string.Empty;
        }
        else
        {
            Lab_GoldCrit.text = string.Empty;
            Lab_Crit.text = string.Empty;

            Lab_Gold.text = gold + string.Empty;
        }
    }

    public void DoTween(bool hasTween)
    {
        Spr_Mask.gameObject.SetActive(false);

        if (!hasTween)
        {
            return;
        }

        // Starts at half size and grows to full size over 0.2 s.
        transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 0.2f, "oncompletetarget", gameObject));
    }
}
