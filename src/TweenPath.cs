/*
 * Moves transform_Origin toward transform_Target along a curve built from a named keyframe
 * template, played over targetAnimationCurveDisplacementTime seconds. Execute calls SetCurve,
 * which aims a helper camera from the origin toward the target, projects both ends to screen space
 * and rescales the template's path and displacement keys into that space through
 * ConvertKeyframeToAnimationCurve. Each frame while playing, Update reads a screen x from the
 * displacement curve at the elapsed time, then a screen y from the path curve at that x, and turns
 * the pair back into a world position with the same camera. Init should run before Execute, and a
 * DebugTweenPath must exist in the scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TweenPath : MonoBehaviour
{
    //配置的信息
    //目标物体的行走曲线t时长，默认为一秒
    public float targetAnimationCurveDisplacementTime=1;
    public TweenPathInspectorData tweenPathInspectorDatas;

    //方向计算辅助
    private float direction=1;
    //列表辅助绘制
    private List<Vector3> vector3List = new List<Vector3>();
    //目标物体的对象
    public Transform transform_Origin;
    //目标坐标
    public Transform transform_Target;//作为目标敌人
    //目标坐标的位置偏移
    private float tagetHeightOffset;
    //当前样例世界坐标模板曲线横向总长度
    private float currentXTotalLength2D;
    //要播放的二维表现层中，目标物体的坐标
    private Vector3 targetStartPosition2D;
    //要播放的二维表现层中，目标物体的目标坐标
    private Vector3 targetEndPosition2D;
    //要播放的二维表现层中，计算目标物体X方向移动总距离
    private float targetXTotalLength2D;
    //要播放二维表现层中轨曲线第一个关键点的时间（会发生改变，纠正行走起点）
    private float firstKeyframeTime;
    //要播放二维表现层中轨曲线第一个关键点的值，
    //要播放二维表现层中位移曲线第一个关键点的值
    private float firstKeyframeValue;
    //位移比例
    private float proportion;
    //行走路线用的正交相机(应该是单例的)
    private Camera camera_TweenPath2DPlane;
    /// <summary>
    /// Instantiates the camera prefab from Resources on first read and reuses it afterwards;
    /// OnDestroy destroys that instance.
    /// </summary>
    public Camera Camera_TweenPath2DPlane
    {
        get
        {
            if (camera_TweenPath2DPlane == null)
            {
                GameObject cameraGameObject = Instantiate(Resources.Load("Tools/Prefabs/Prefab_TweenPath2DPlane")) as GameObject;
                camera_TweenPath2DPlane = cameraGameObject.GetComponent<Camera>();
            }
            return camera_TweenPath2DPlane;
        }
    }
    //播放对象是否活动，用于提高控制活动对象的效率
    private bool isShow = false;
    //当前时间，用于播放运动时需要
    private float currentTime;
    //完成后回调
    private Action tweenPathOnFinishEvent;

    /// <summary>
    /// Replaces the inspector data with fresh empty curves. The templateName stored here is
    /// overwritten by SetCurve with the DebugTweenPath's current name.
    /// </summary>
    public void Init(Transform transform_Origin, Transform transform_Target,float tagetHeightOffset,
               float targetAnimationCurveDisplacementTime, string templateName = "Default",Action tweenPathOnFinishEvent = null)
    {
        this.transform_Origin = transform_Origin;
        this.transform_Target = transform_Target;
        this.tagetHeightOffset = tagetHeightOffset;
        this.targetAnimationCurveDisplacementTime = targetAnimationCurveDisplacementTime;
        this.tweenPathOnFinishEvent=tweenPathOnFinishEvent;
        tweenPathInspectorDatas = new TweenPathInspectorData();
        tweenPathInspectorDatas.templateName = templateName;
        tweenPathInspectorDatas.animationCurve_Path = new AnimationCurve();
        tweenPathInspectorDatas.animationCurve_Displacement = new AnimationCurve();
    }

    // Use this for initialization
    void Start()
    { }

    // Update is called once per frame
    void Update()
    {
        // Debug keys: J logs the path curve keys and K starts a playback.
        if (Input.GetKeyUp(KeyCode.J))
        {
            Debug.Log(string.Empty);
            DebugTweenPath.DebugLogTweenPath(tweenPathInspectorDatas.animationCurve_Path.keys);
        }
        if (Input.GetKeyUp(KeyCode.K))
        {
            Execute();
        }
        if (isShow)
        {
            currentTime += Time.deltaTime;
            // Time drives screen x through the displacement curve, and x drives screen y through
            // the path curve, so the path's shape is independent of how fast it is travelled.
            float x = tweenPathInspectorDatas.animationCurve_Displacement.Evaluate(currentTime);
            float y = tweenPathInspectorDatas.animationCurve_Path.Evaluate(x);
            // Using the start point's screen depth as z keeps every sampled point at the same
            // distance from the camera.
            Vector3 vector3 = Camera_TweenPath2DPlane.ScreenToWorldPoint(new Vector3(x, y, targetStartPosition2D.z));
            Debug.Log("x:"+x+"---"+"y:"+y+"---"+"vector3:"+vector3);
            //当前时间小于等于总的决定了位移的曲线总时长的时候，对象依然移动
            if (currentTime <= tweenPathInspectorDatas.animationCurve_Displacement[tweenPathInspectorDatas.animationCurve_Displacement.length - 1].time)
            {
                transform_Origin.transform.LookAt(vector3);
                transform_Origin.position = vector3;

                vector3List.Add(transform_Origin.position);
            }
            else
            {
                //播放完毕，切换到行走结束位置敌人位置
                x = tweenPathInspectorDatas.animationCurve_Displacement.keys[tweenPathInspectorDatas.animationCurve_Displacement.keys.Length - 1].value;
                // Past the last displacement key the object snaps to that key's x, so the end pose
                // does not depend on how far the last frame overshot. The finish handler clears
                // isShow, so the callback fires once per Execute.
                y = tweenPathInspectorDatas.animationCurve_Path.Evaluate(x);
                vector3 = Camera_TweenPath2DPlane.ScreenToWorldPoint(new Vector3(x, y, targetStartPosition2D.z));
                Debug.Log("OnFinish---x:" + x + "---" + "y:" + y + "---" + "vector3:" + vector3);
                transform_Origin.transform.LookAt(vector3);
                transform_Origin.position = vector3;
                TweenPathOnFinishHandler();
            }
        }
        // The trail is drawn every frame, even after finishing, until the next Execute clears the
        // list.
        for (int i = 0; i < vector3List.Count - 1; i++)
        {
            Debug.DrawLine(vector3List[i], vector3List[i + 1]);
        }
    }

    //播放有位移的刷新计算过
    public void Execute()
    {
        //调用创建曲线来实现开始运动
        SetCurve();
        // The curves are rebuilt first, then time and the trail reset, so the next Update samples
        // from time zero.
        currentTime = 0;
        isShow = true;
        vector3List.Clear();
    }

    //根据提供的曲线缩小新曲线的规模，计算出从样例模板转化到目标物体的样子，在X轴方向进行压缩
    private void SetCurve()
    {
        Keyframe[][] keyframe_PathAndDisplacement;
        
            // FindObjectOfType returns null when no DebugTweenPath is present, and the next line
            // would then throw. Index 0 of the result holds path keys and index 1 holds
            // displacement keys.
            DebugTweenPath debugTweenPath = GameObject.FindObjectOfType<DebugTweenPath>();
            tweenPathInspectorDatas.templateName = debugTweenPath.currentTweenPathTemplateName;
            keyframe_PathAndDisplacement = debugTweenPath.GetKeyframeTemplatesByTemplateName(tweenPathInspectorDatas.templateName);
        // 获取到曲线样例的总length
        currentXTotalLength2D = Mathf.Abs(keyframe_PathAndDisplacement[0][keyframe_PathAndDisplacement[0].Length - 1].time - keyframe_PathAndDisplacement[0][0].time);
        //获取目标物体坐标，用本身坐标就可以了，好吧，还要移动下
        Camera_TweenPath2DPlane.transform.position = transform_Origin.position;
        Camera_TweenPath2DPlane.transform.LookAt(transform_Target);
        // LookAt points the camera at the target; turning it -90 degrees about y makes the
        // origin-to-target line run across the view, so screen x is the travel axis and screen y
        // is height.
        Camera_TweenPath2DPlane.transform.Rotate(0, -90, 0);
        targetStartPosition2D = Camera_TweenPath2DPlane.WorldToScreenPoint(transform_Origin.position);
        // The end point is raised by 0.66 of the height offset above the target's position.
        targetEndPosition2D = Camera_TweenPath2DPlane.WorldToScreenPoint(transform_Target.position + new Vector3(0, (tagetHeightOffset * 0.66f), 0));
        //获取目标物体的X轴长度
        targetXTotalLength2D = Mathf.Abs(targetEndPosition2D.x - targetStartPosition2D.x);
        //求出位移比例.纠正坐标
        proportion = targetXTotalLength2D / currentXTotalLength2D;
        //比较目标物体和目标位置的X坐标，如果大，则把曲线规格逆转
        direction = 1;
        // When the target appears left of the origin on screen, direction becomes -1 and the
        // template's x offsets are mirrored.
        if (targetEndPosition2D.x < targetStartPosition2D.x)
        {
            direction *= -1;
        }
        ConvertKeyframeToAnimationCurve(keyframe_PathAndDisplacement);
    }

    //根据创建的关键点信息，获取真正的曲线
    private void ConvertKeyframeToAnimationCurve(Keyframe[][] keyframe_PathAndDisplacement)
    {
        // Both curves are emptied so that repeated Execute calls do not mix old keys with new
        // ones.
        while (tweenPathInspectorDatas.animationCurve_Path.keys.Length > 0)
        {
            tweenPathInspectorDatas.animationCurve_Path.RemoveKey(0);
        }
        while (tweenPathInspectorDatas.animationCurve_Displacement.keys.Length > 0)
        {
            tweenPathInspectorDatas.animationCurve_Displacement.RemoveKey(0);
        }
        firstKeyframeTime = keyframe_PathAndDisplacement[0][0].time;
        firstKeyframeValue = keyframe_PathAndDisplacement[0][0].value;
        // 设置轨迹变化曲线的关键帧
        keyframe_PathAndDisplacement[0][0].time = targetStartPosition2D.x;
        keyframe_PathAndDisplacement[0][0].value = targetStartPosition2D.y;
        // The first path key is pinned exactly to the start's screen point. Keys are written back
        // into the given arrays before being added.
        tweenPathInspectorDatas.animationCurve_Path.AddKey(keyframe_PathAndDisplacement[0][0]);
        for (int i = 1; i <= keyframe_PathAndDisplacement[0].Length - 2; i++)
        {
            // With a template starting at time 0 and 10 wide, a screen distance of 200 and a start
            // x of 100, a key at time 5 maps to 5/10*200+100 = 200. With direction -1 it maps to
            // 100-100 = 0.
            keyframe_PathAndDisplacement[0][i].time = direction * ((keyframe_PathAndDisplacement[0][i].time - firstKeyframeTime) / currentXTotalLength2D * targetXTotalLength2D) + targetStartPosition2D.x;
            keyframe_PathAndDisplacement[0][i].value = proportion * (keyframe_PathAndDisplacement[0][i].value - firstKeyframeValue) + targetStartPosition2D.y;
            tweenPathInspectorDatas.animationCurve_Path.AddKey(keyframe_PathAndDisplacement[0][i]);
        }
        keyframe_PathAndDisplacement[0][keyframe_PathAndDisplacement[0].Length - 1].time = direction * ((keyframe_PathAndDisplacement[0][keyframe_PathAndDisplacement[0].Length - 1].time - firstKeyframeTime) / currentXTotalLength2D * targetXTotalLength2D) + targetStartPosition2D.x;
        // Only the last key's value is pinned to the end's screen y. Middle keys keep the
        // template's height, scaled by proportion.
        keyframe_PathAndDisplacement[0][keyframe_PathAndDisplacement[0].Length - 1].value = targetEndPosition2D.y;
        tweenPathInspectorDatas.animationCurve_Path.AddKey(keyframe_PathAndDisplacement[0][keyframe_PathAndDisplacement[0].Length - 1]);

        // 设置位移变化曲线的关键帧
        float totalTime = keyframe_PathAndDisplacement[1][keyframe_PathAndDisplacement[1].Length - 1].time - keyframe_PathAndDisplacement[1][0].time;
        // With this zero, displacement times are only scaled, not shifted. For example, a 2-second
        // template played over 1 second moves a key at time 1 to 0.5.
        firstKeyframeTime = 0;
        firstKeyframeValue = keyframe_PathAndDisplacement[1][0].value;
        for (int i = 0; i < keyframe_PathAndDisplacement[1].Length; i++)
        {
            keyframe_PathAndDisplacement[1][i].time = (keyframe_PathAndDisplacement[1][i].time - firstKeyframeTime) / totalTime * targetAnimationCurveDisplacementTime;
            // Values use the same mapping as the path keys' times, so this curve outputs the
            // screen x that Update feeds into the path curve.
            keyframe_PathAndDisplacement[1][i].value = direction * ((keyframe_PathAndDisplacement[1][i].value - firstKeyframeValue) / currentXTotalLength2D * targetXTotalLength2D) + targetStartPosition2D.x;
            tweenPathInspectorDatas.animationCurve_Displacement.AddKey(keyframe_PathAndDisplacement[1][i]);
        }
    }

    //播放完成处理
    private void TweenPathOnFinishHandler()
    {
        isShow = false;
        if (tweenPathOnFinishEvent != null)
        {
            tweenPathOnFinishEvent();
        }
    }


    private void OnDestroy()
    {
        // Removes the camera instance this component created through the property.
        GameObject.Destroy(Camera_TweenPath2DPlane.gameObject);
    }
}
