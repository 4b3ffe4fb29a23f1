using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Common tools of the interface: table strings to lists, time and text formats, quality colours,
/// and the gray (locked) look of buttons and pictures. A "bright" flag true means the normal look.
/// </summary>
public class CFTools
{
    /// <summary>
    /// The tables' list separator: "1-2-3", as the readers that split table lists by hand use
    /// (WorldInfo on World.maps, MapInfo on Map.stages); an entry may hold an inner '|' list ("id|count").
    /// </summary>
    public const char LIST_SEPARATOR = '-';

    #region 表格字符串

    /// <summary>
    /// The non-empty entries of a table string: "a-b" gives [a, b]; "0" gives ["0"]; "" gives [].
    /// </summary>
    public static List<string> GetList(string str, char separator = LIST_SEPARATOR)
    {
        List<string> list = new List<string>();
        if (string.IsNullOrEmpty(str)) return list;
        string[] parts = str.Split(separator);
        for (int i = 0; i < parts.Length; i++)
        {
            string part = parts[i].Trim();
            if (part != string.Empty) list.Add(part);
        }
        return list;
    }

    /// <summary>
    /// The numbers of a table string: "3|5" with '|' gives [3, 5]. Entries that are not numbers are
    /// left out.
    /// </summary>
    public static List<int> AddIntList(string str, char separator = LIST_SEPARATOR)
    {
        List<int> list = new List<int>();
        List<string> parts = GetList(str, separator);
        for (int i = 0; i < parts.Count; i++)
        {
            int value;
            if (int.TryParse(parts[i], out value)) list.Add(value);
        }
        return list;
    }

    /// <summary>
    /// The decimal numbers of a table string: "1.5,2" gives [1.5, 2].
    /// </summary>
    public static List<float> AddList(string str, char separator = LIST_SEPARATOR)
    {
        List<float> list = new List<float>();
        List<string> parts = GetList(str, separator);
        for (int i = 0; i < parts.Count; i++)
        {
            float value;
            if (float.TryParse(parts[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value)) list.Add(value);
        }
        return list;
    }

    /// <summary>
    /// Puts the parameters into the text's places {0}, {1}, ... in order; places without a parameter
    /// stay as they are.
    /// </summary>
    public static string GetFormat(string str, List<string> paramList)
    {
        if (string.IsNullOrEmpty(str) || paramList == null) return str;
        for (int i = 0; i < paramList.Count; i++)
        {
            str = str.Replace("{" + i + "}", paramList[i]);
        }
        return str;
    }

    #endregion

    #region 时间和数字

    /// <summary>
    /// Seconds as minutes and seconds: 125 gives "02:05", 3725 gives "62:05". Below 0 counts as 0.
    /// </summary>
    public static string GetFormatTime(int s, string separator = ":")
    {
        if (s < 0) s = 0;
        return TwoDigits(s / 60) + separator + TwoDigits(s % 60);
    }

    /// <summary>
    /// Seconds as hours, minutes and seconds: 3725 gives "01:02:05". Below 0 counts as 0.
    /// </summary>
    public static string GetFormatTimeHMS(int s, string separator = ":")
    {
        if (s < 0) s = 0;
        return TwoDigits(s / 3600) + separator + TwoDigits(s % 3600 / 60) + separator + TwoDigits(s % 60);
    }

    private static string TwoDigits(int n)
    {
        return n < 10 ? "0" + n : n.ToString();
    }

    /// <summary>
    /// Money as the top bar shows it: up to 99999 as it is, then in ten thousands (万, one decimal
    /// dropped when zero), then in hundred millions (亿).
    /// </summary>
    public static string GetMoneyByFormat(int num)
    {
        if (num < 100000) return num.ToString();
        if (num < 100000000) return ShortNumber(num, 10000) + "万";
        return ShortNumber(num, 100000000) + "亿";
    }

    private static string ShortNumber(int num, int unit)
    {
        int whole = num / unit;
        int tenth = (int)((long)num % unit * 10 / unit);
        return tenth == 0 ? whole.ToString() : whole + "." + tenth;
    }

    #endregion

    #region 品质

    /// <summary>
    /// A hero quality's colour, as UIQualityTools gives it; quality numbers outside its table get the
    /// first colour.
    /// </summary>
    public static Color HeroQualityColor(int quality)
    {
        Color[] colors = Singleton<UIQualityTools>.Instance.colors;
        return quality >= 0 && quality < colors.Length ? colors[quality] : colors[0];
    }

    /// <summary>
    /// The label colour code of a hero quality, "[rrggbb]", closed by the caller with "[-]".
    /// </summary>
    public static string HeroQualityColorStr(int quality)
    {
        return "[" + ColorToHex(HeroQualityColor(quality)) + "]";
    }

    /// <summary>
    /// A hero quality's "+n" step within its colour, as UIQualityTools gives it.
    /// </summary>
    public static string GetQulityTypeAdd(int quality)
    {
        string[] headers = Singleton<UIQualityTools>.Instance.headerStr;
        return quality >= 0 && quality < headers.Length ? headers[quality] : string.Empty;
    }

    /// <summary>
    /// An item quality's frame colour: white, green, blue, purple, orange, red.
    /// </summary>
    public static Color ItemQualityColor(ItemQualityType quality)
    {
        switch (quality)
        {
            case ItemQualityType.Green: return new Color(0f, 1f, 0f);
            case ItemQualityType.Blue: return new Color(0f, 0.6f, 1f);
            case ItemQualityType.Purple: return new Color(0.75f, 0.3f, 1f);
            case ItemQualityType.Orange: return new Color(1f, 90 / 255f, 0f);
            case ItemQualityType.Red: return new Color(1f, 0f, 0f);
            default: return Color.white;
        }
    }

    public static Color ItemQualityColor(int quality)
    {
        return ItemQualityColor((ItemQualityType)quality);
    }

    private static string ColorToHex(Color c)
    {
        int r = Mathf.Clamp(Mathf.RoundToInt(c.r * 255f), 0, 255);
        int g = Mathf.Clamp(Mathf.RoundToInt(c.g * 255f), 0, 255);
        int b = Mathf.Clamp(Mathf.RoundToInt(c.b * 255f), 0, 255);
        return r.ToString("X2") + g.ToString("X2") + b.ToString("X2");
    }

    #endregion

    #region 置灰

    /// <summary>
    /// The colour a widget takes: gray when isGray, else white (the widget's own colours).
    /// </summary>
    public static Color FilterColorGray(bool isGray)
    {
        return isGray ? new Color(0.5f, 0.5f, 0.5f) : Color.white;
    }

    /// <summary>
    /// The widgets under the object look normal when bright, gray otherwise.
    /// </summary>
    public static void SetGray(GameObject go, bool bright)
    {
        if (go == null) return;
        if (bright) PictureGrayOrBright.Normal(go);
        else PictureGrayOrBright.Gray(go);
    }

    /// <summary>
    /// Only this sprite looks normal when bright, gray otherwise.
    /// </summary>
    public static void SetColorGray(UISprite sprite, bool bright)
    {
        if (sprite == null) return;
        if (bright) PictureGrayOrBright.Normal(sprite);
        else PictureGrayOrBright.Gray(sprite);
    }

    /// <summary>
    /// The button looks normal when bright, gray otherwise; clickStatus says whether it still takes
    /// clicks: Auto as it looks, CanClick always, StopClick never.
    /// </summary>
    public static void SetButtonGray(UIButton btn, bool bright, ClickStatus clickStatus = ClickStatus.Auto)
    {
        if (btn == null) return;
        SetGray(btn.gameObject, bright);
        SetClickable(btn, bright, clickStatus);
    }

    /// <summary>
    /// The button is enabled or disabled (NGUI's disabled state); clickStatus as in SetButtonGray.
    /// </summary>
    public static void SetButtonEnabled(UIButton btn, bool enabled = true, ClickStatus clickStatus = ClickStatus.Auto)
    {
        if (btn == null) return;
        btn.isEnabled = enabled;
        SetClickable(btn, enabled, clickStatus);
    }

    private static void SetClickable(UIButton btn, bool enabled, ClickStatus clickStatus)
    {
        Collider collider = btn.collider;
        if (collider == null) return;
        if (clickStatus == ClickStatus.CanClick) collider.enabled = true;
        else if (clickStatus == ClickStatus.StopClick) collider.enabled = false;
        else collider.enabled = enabled;
    }

    /// <summary>
    /// Puts the object and everything under it on the layer.
    /// </summary>
    public static void SetLayer(Transform tran, int layer)
    {
        if (tran == null) return;
        NGUITools.SetLayer(tran.gameObject, layer);
    }

    #endregion
}
