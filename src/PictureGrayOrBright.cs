using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Turns pictures gray (locked, used up) and back. Gray gives each widget under the object its own
/// gray shade (brightness kept, colour dropped); GrayNoBlue does so for the pictures but leaves the
/// labels' coloured text alone; Normal gives back the colours the widgets had before.
/// </summary>
public class PictureGrayOrBright
{
    // The colour each grayed widget had, to give back on Normal.
    private static Dictionary<UIWidget, Color> _normalColors = new Dictionary<UIWidget, Color>();

    public static void Gray(GameObject go)
    {
        if (go == null) return;
        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
        for (int i = 0; i < widgets.Length; i++) SetWidgetGray(widgets[i]);
    }

    public static void Gray(UIWidget widget)
    {
        SetWidgetGray(widget);
    }

    public static void GrayNoBlue(GameObject go)
    {
        if (go == null) return;
        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
        for (int i = 0; i < widgets.Length; i++)
        {
            if (widgets[i] is UILabel) continue;
            SetWidgetGray(widgets[i]);
        }
    }

    public static void Normal(GameObject go)
    {
        if (go == null) return;
        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
        for (int i = 0; i < widgets.Length; i++) SetWidgetNormal(widgets[i]);
    }

    public static void Normal(UIWidget widget)
    {
        SetWidgetNormal(widget);
    }

    private static void SetWidgetGray(UIWidget widget)
    {
        if (widget == null || _normalColors.ContainsKey(widget)) return;
        Color c = widget.color;
        _normalColors.Add(widget, c);
        float l = c.r * 0.299f + c.g * 0.587f + c.b * 0.114f;
        widget.color = new Color(l, l, l, c.a);
    }

    private static void SetWidgetNormal(UIWidget widget)
    {
        if (widget == null) return;
        Color c;
        if (_normalColors.TryGetValue(widget, out c))
        {
            _normalColors.Remove(widget);
            widget.color = c;
        }
    }
}
