/*
 * Animates the reconnecting label: the localized "co_065" text, the current ReconnectCount in
 * parentheses (1 when no NetDelayPanel exists), and a trail of dots that grows by one every Speed
 * seconds.
 */
using UnityEngine;

public class ReconnectingAnimation : MonoBehaviour
{
    public UILabel label_Content;
    public float Speed;

    float currentTime;
    private bool isInit;

    private string dian = string.Empty;

    void Start()
    {
        dian = "......";
        SetContentLabel();
        label_Content.pivot = UIWidget.Pivot.Center;
        label_Content.pivot = UIWidget.Pivot.Left;
    }

    void Update()
    {
        // Once the trail passes six dots it restarts at two, so it cycles through two to seven.
        if (dian.Length > 6)
        {
            dian = "..";
            SetContentLabel();
        }

        currentTime += Time.deltaTime;

        if (currentTime > Speed)
        {
            dian += ".";
            SetContentLabel();
            currentTime = 0;
        }
    }

    void SetContentLabel()
    {
        int iii = 1;
        if (NetDelayPanel.Instance != null)
        {
            iii = NetDelayPanel.Instance.ReconnectCount;
        }
        label_Content.text = Locallanguage.Get("co_065") + "(" + iii + ")" + dian;
    }

}
