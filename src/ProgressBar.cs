/*
 * Shows a fraction clamped to 0–1 on a main sprite and on all binding sprites. Horizontal bars
 * scale along one axis, chosen by fillDirType, and ring bars use fillAmount. The value/max
 * overload also writes a "value/max" label.
 */
using UnityEngine;
using System.Collections.Generic;

public enum BarType
{
    HorizontalType = 0, //横向;
    RingType,           //环形   
}

public class ProgressBar : MonoBehaviour
{
    public UILabel Lab_progress;
    public UISprite Spr_MainBar;
    public List<UISprite> Spr_BindingBarList;
    public BarType barType;
    public FillDirType fillDirType;
    public bool hasTween = false;

    private float _progress;

    /// <summary>
    /// A max of 0 or below falls back to the value, giving a full bar: (30, 0) gives progress 1 and
    /// the label "30/30". A value above max is capped, so (120, 100) gives "100/100".
    /// </summary>
    public void OnUpdate(float value, float maxValue)
    {
        maxValue = (maxValue <= 0) ? value : maxValue;
        value = Mathf.Min(value, maxValue);
        _progress = Mathf.Max(Mathf.Min(1, value / maxValue), 0);
        UpdateLab(value + "/" + maxValue);
        OnUpdate(_progress);
    }

    public void OnUpdate(float progress)
    {
        _progress = Mathf.Max(Mathf.Min(1, progress), 0);
        ChangeBar();
    }

    public void OnUpdateAdd(float addValue)
    {
        // The addition is in fraction units, not raw values: 0.5 plus 0.7 clamps to 1.
        OnUpdate(_progress + addValue);
    }

    public float ProgressToWidth
    {
        get
        {
            // Uses the sprite's unscaled width; a width of 200 at progress 0.25 gives 50.
            float result = Spr_MainBar.width * _progress;
            return result;
        }
    }

    public float ProgressToHeight
    {
        get
        {
            float result = Spr_MainBar.height * _progress;
            return result;
        }      
    }

    public float GetProgress
    {
        get { return _progress; }
    }

    public void UpdateLab(string str)
    {
        if (Lab_progress == null) { return; }
        Lab_progress.text = str;
    }
    private void ChangeBar()
    {
        // Binding bars are updated together with the main bar.
        if (barType == BarType.HorizontalType)
        {
            if (fillDirType == FillDirType.Horizontal)
            {
                Spr_MainBar.transform.localScale = new Vector3(_progress, 1, 1);
            }
            else
            {
                Spr_MainBar.transform.localScale = new Vector3(1, _progress, 1);
            }
        }
        else
        {
            Spr_MainBar.fillAmount = _progress;
        }

        // Change binding bars.
        for (int i = 0; i < Spr_BindingBarList.Count; i++)
        {
            UISprite _currentBinder = Spr_BindingBarList[i];
            // Null entries are skipped, but the list itself must be assigned.
            if (_currentBinder == null) continue;

            if (barType == BarType.HorizontalType)
            {
                if (fillDirType == FillDirType.Horizontal)
                {
                    _currentBinder.transform.localScale = new Vector3(_progress, 1, 1);
                }
                else
                {
                    _currentBinder.transform.localScale = new Vector3(1, _progress, 1);
                }
            }
            else
            {
                _currentBinder.fillAmount = _progress;
            }
        }
    }
}
