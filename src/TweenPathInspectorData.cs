using System;
using UnityEngine;

/// <summary>
/// A flight path template as the inspector edits it: animationCurve_Path maps forward distance to
/// height, animationCurve_Displacement maps time to forward distance.
/// </summary>
[Serializable]
public class TweenPathInspectorData
{
    public string templateName = "Default";
    public AnimationCurve animationCurve_Path;
    public AnimationCurve animationCurve_Displacement;
}
