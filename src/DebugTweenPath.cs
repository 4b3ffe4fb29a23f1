using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Scene object holding the flight path templates that TweenPath and TweenPathWeapon scale onto a
/// real flight, and the template in use. A template named "Default" (a single arc) is always there.
/// </summary>
public class DebugTweenPath : MonoBehaviour
{
    public string currentTweenPathTemplateName = "Default";

    public List<TweenPathInspectorData> tweenPathTemplates = new List<TweenPathInspectorData>();

    /// <summary>
    /// The template's path keys and displacement keys, as copies the caller may rewrite. An unknown
    /// name gives the default arc.
    /// </summary>
    public Keyframe[][] GetKeyframeTemplatesByTemplateName(string templateName)
    {
        for (int i = 0; i < tweenPathTemplates.Count; i++)
        {
            TweenPathInspectorData data = tweenPathTemplates[i];
            if (data != null && data.templateName == templateName
                && data.animationCurve_Path != null && data.animationCurve_Path.length >= 2
                && data.animationCurve_Displacement != null && data.animationCurve_Displacement.length >= 2)
            {
                return new Keyframe[][] { CopyKeys(data.animationCurve_Path.keys), CopyKeys(data.animationCurve_Displacement.keys) };
            }
        }
        // 默认：一段弧线，匀速前进
        return new Keyframe[][]
        {
            new Keyframe[] { Key(0f, 0f), Key(0.5f, 0.5f), Key(1f, 0f) },
            new Keyframe[] { Key(0f, 0f), Key(1f, 1f) }
        };
    }

    private static Keyframe Key(float time, float value)
    {
        Keyframe key = new Keyframe();
        key.time = time;
        key.value = value;
        return key;
    }

    private static Keyframe[] CopyKeys(Keyframe[] keys)
    {
        Keyframe[] copy = new Keyframe[keys.Length];
        for (int i = 0; i < keys.Length; i++)
        {
            copy[i] = keys[i];
        }
        return copy;
    }

    /// <summary>
    /// 打印曲线关键帧
    /// </summary>
    public static void DebugLogTweenPath(Keyframe[] keys)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < keys.Length; i++)
        {
            sb.Append("[" + i + "] time:" + keys[i].time + " value:" + keys[i].value + "\n");
        }
        Debug.Log(sb.ToString());
    }
}
