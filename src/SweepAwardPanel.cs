/*
 * Shows sweep results. Each WarAward adds a round block with its drops, then a block of the
 * message's extra sweep awards. The blocks are stacked down the scroll view and then revealed one
 * by one on "stage_reward" timers. Each reveal tweens its block in, and from the third onward it
 * also moves the scroll bar. Disabling the panel clears the timers and destroys every block.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using game.module.boss;

public class SweepAwardPanel : BasePanelScript
{
    public GameObject obj_Close;

    public UIScrollView scrollView;

    public UIScrollBar scrollBar;

    public SweepInfoData obj_SweepInfo;

    public SweepOtherAward obj_otherAward;
    
    /// <summary>
    /// Round blocks, kept by type for cleanup.
    /// </summary>
    List<SweepInfoData> sweepList = new List<SweepInfoData>();

    List<SweepOtherAward> sweepOtherList = new List<SweepOtherAward>();

    /// <summary>
    /// Both block types in display order; the reveal timing and scroll position are based on index
    /// and count in this list.
    /// </summary>
    List<RewardContentBase> allList = new List<RewardContentBase>();
    void Start()
    {
        InitEvent();
    }
    public void Init()
    {

    }
    public void InitEvent()
    {
        UIEventListener.Get(obj_Close).onClick = close_OnClickHandler;
    }

    private void close_OnClickHandler(GameObject obj)
    {
        UIManager.mInstance.Close(HudType.SweepAwardPanel);
    }
    

    /// <summary>
    /// 显示掉落
    /// </summary>
    public void ShowAward(S2CBossPointChoose msg)
    {
        List<WarAward> list = msg.warAward;
        scrollBar.value = 0;

        if (list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                SweepInfoData sweepInfo = Singleton<HudLoader>.Instance.Load<SweepInfoData>("BossMapPanel/SweepAward/InfoList");
                sweepInfo.transform.parent = scrollView.transform;
                sweepInfo.transform.localScale = Vector3.one;
                // Round i sits at y = -475*i and its extra-award block 310 below it. For example,
                // i=1 gives -475 and -785.
                sweepInfo.transform.localPosition = new Vector3(0, -475 * i, 0);
                sweepInfo.Init(list[i].awardInfo, i + 1);
                sweepList.Add(sweepInfo);
                allList.Add(sweepInfo);

                SweepOtherAward obj_otherAward = Singleton<HudLoader>.Instance.Load<SweepOtherAward>("BossMapPanel/SweepAward/OtherAward");
                obj_otherAward.transform.parent = scrollView.transform;
                obj_otherAward.transform.localScale = Vector3.one;
                obj_otherAward.transform.localPosition = new Vector3(0, sweepInfo.transform.localPosition.y - 310, 0);
                // Every extra-award block receives the same msg.sweepAward list.
                obj_otherAward.Init(msg.sweepAward);
                sweepOtherList.Add(obj_otherAward);
                allList.Add(obj_otherAward);
            }

            for (int i = 0; i < allList.Count; i++)
            {
                float time = 0.5f * i;
                // Block i is scheduled with a time of 0.5*i (0, 0.5, 1.0 …). i+1f is boxed as a
                // float because OnScroll unboxes it with a float cast, which would throw for a
                // boxed int.
                Singleton<TimerInterval>.Instance.Add("stage_reward", OnScroll, new ActionParamer(new object[]{i+1f,allList[i]}), 0f, time);
            }
        }
    }

    void OnScroll(ActionParamer actionParamer)
    {
        float number = (float)actionParamer.paramers[0];

        //到达滑动 时
        if (number > 2)
        {
            scrollBar.value = (number / allList.Count);
        }

        RewardContentBase content = (RewardContentBase)actionParamer.paramers[1];
        content.OnTween(true);
    }
    public override void OnBaseDisable()
    {
        base.OnBaseDisable();
        ClearAll();
    }
    private void Bg_OnMoveFinishHandler()
    {
    }

    /// <summary>
    /// 清除
    /// </summary>
    void ClearAll()
    {
        // Pending timers are cleared first, so no reveal callback fires for a block destroyed
        // below.
        Singleton<TimerInterval>.Instance.Clear("stage_reward");


        for (int i = 0; i < sweepList.Count; i++)
        {
            UnityEngine.Object.Destroy(sweepList[i].gameObject);
        }
        sweepList.Clear();


        for (int i = 0; i < sweepOtherList.Count; i++)
        {
            UnityEngine.Object.Destroy(sweepOtherList[i].gameObject);
        }
        sweepOtherList.Clear();


        for (int i = 0; i < allList.Count; i++)
        {
            UnityEngine.Object.Destroy(allList[i].gameObject);
        }
        allList.Clear();
    }
}
