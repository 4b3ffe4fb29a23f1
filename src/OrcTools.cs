/*
 * Static helpers for formatting seconds as a clock string, testing whether two floats or points
 * lie within a distance, and walking a transform hierarchy recursively to set layers or gather
 * materials.
 */
using UnityEngine;
using System.Collections.Generic;

public class OrcTools {

    //将传进来的秒数格式化为 00:00:00 的格式
    public static string GetFormatTime(int s)
    {
        // Negative input counts as zero, giving "00:00". Example: 3725 gives hour 1, remainder
        // 125, minute 2, second 5, so "01:02:05".
        if (s <= 0) s = 0;

        int hour = s / 3600;
        s = s % 3600;
        string strH = hour + string.Empty;
        // Only hours under 10 are padded; 100 hours or more print three or more digits.
        if (hour < 10) strH = "0" + strH;

        int minute = s / 60;
        s = s % 60;
        string strM = minute + string.Empty;
        if (minute < 10) strM = "0" + strM;

        string strS = s + string.Empty;
        if (s < 10) strS = "0" + strS;

        // Hours are shown only when nonzero, so 125 gives "02:05".
        if (hour > 0)
        {
            return strH + ":" + strM + ":" + strS;
        }
        return strM + ":" + strS;
    }

    /// <summary>
    /// 判断两个浮点数的差是不是在一个范围内
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="d"></param>
    /// <returns></returns>
    public static bool InDistance(float x, float y, float d)
    {
        // The bound is inclusive: a difference of exactly d counts as in range.
        if (Mathf.Abs(x - y) > d) return false;
        return true;
    }

    public static bool InDistance(Vector3 a, Vector3 b, float d)
    {
        if (Vector3.Distance(a, b) > d) return false;
        return true;
    }

    /// <summary>
    /// Sets F itself and then recurses depth-first through every descendant.
    /// </summary>
    public static void SetLayer(Transform F, int L)
    {
        F.gameObject.layer = L;
        foreach (Transform tr in F)
        {
            SetLayer(tr, L);
        }
    }

    /// <summary>
    /// Starts at F's children, so F's own renderer is not collected. Results are appended to ml,
    /// which the caller supplies.
    /// </summary>
    public static void GetMaterial(Transform F, List<Material> ml)
    {
        foreach (Transform tr in F)
        {
            if (tr.renderer != null)
            {
                ml.Add(tr.renderer.material);
            }
            GetMaterial(tr, ml);
        }
    }


}
