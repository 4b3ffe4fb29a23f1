/*
 * Shows pooled buff icon tips in battle, spacing out tips that share an id. DequeueQueue buffers
 * each model per id and schedules a BuffTime just after the last one pending for that id. Update
 * advances a clock; once a time point passes, GetTips shows the oldest buffered model for that id
 * through Dequeue, which maps the position onto the UI plane and activates the next pooled tip.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// buff图标提示
/// </summary>
public class TipsIconLeftManager : TipManagerBase<BattleTipsIconLeft>
{
    public Dictionary<int, List<IconLeftModel>> bufferAera =new Dictionary<int,List<IconLeftModel>>();

    public float currentTime;
    public int index_buff = 0;
    public List<BuffTime> bufferList = new List<BuffTime>();
    public float time_space = 0.3f;

    public static TipsIconLeftManager Instance = null;

    public void Awake()
    {
        Instance = this;
        Init();
        // Overrides the field default of 0.3, so consecutive tips with the same id are 0.07
        // seconds apart.
        time_space = 0.07f;
    }
    public override void Init()
    {
        base.Init();
        // Skips building when the pool already holds entries, so calling Init again adds no extra
        // copies.
        if (poolQueue.Count !=0 ) return;
        for (int i = 0; i < deep; i++)
        {
            GameObject go = Instantiate(objTips) as GameObject;
            go.transform.parent = this.transform;
            go.transform.localScale = Vector3.one;

            BattleTipsIconLeft block = go.GetComponent<BattleTipsIconLeft>();
            poolQueue.Add(block);
        }
        // The template's own component is added after the deep clones, so the pool holds deep + 1
        // entries.
        BattleTipsIconLeft initBlock = objTips.GetComponent<BattleTipsIconLeft>();
        poolQueue.Add(initBlock);
        currentTime = 0;
    }
    public void Dequeue(Vector3 worldPos, string info, string iconString, Color _top_color, Color _bottom_color, float offsetY, bool isMove = false)
    {
        // Projects through the battle camera to screen space, then back through the UI camera, and
        // flattens z so the tip sits on the UI plane.
        worldPos = CameraObject.Instance.mCamera.WorldToScreenPoint(worldPos);
        worldPos = SingletonUnity<GameManager>.Instance.uiCamera.ScreenToWorldPoint(worldPos);
        worldPos.z = 0;
        if (this.pt >= this.poolQueue.Count) { return; }
        BattleTipsIconLeft block = this.poolQueue[this.pt];
        block.gameObject.SetActive(true);

        block.OnShow(worldPos, info, iconString, _top_color, _bottom_color, offsetY, isMove);
        this.pt++;
        // The index wraps to 0 once it reaches deep, so pooled tips are reused in turn.
        if (this.pt >= this.deep) { this.pt = 0; }
    }
    public override void Dequeue(Vector3 worldPos, string info, string iconString, Color _top_color, Color _bottom_color)
    {
        worldPos = CameraObject.Instance.mCamera.WorldToScreenPoint(worldPos);
        worldPos = SingletonUnity<GameManager>.Instance.uiCamera.ScreenToWorldPoint(worldPos);
        worldPos.z = 0;
        if (this.pt >= this.poolQueue.Count) { return; }
        BattleTipsIconLeft block = this.poolQueue[this.pt];
        block.gameObject.SetActive(true);

        block.OnShow(worldPos, info, iconString, _top_color, _bottom_color);
        this.pt++;
        if (this.pt >= this.deep) { this.pt = 0; }
    }
    public void DequeueQueue(IconLeftModel iconleftModel){

        if (bufferAera.ContainsKey(iconleftModel.id) == false)
        {
            bufferAera.Add(iconleftModel.id, new List<IconLeftModel>());
        }
        bufferAera[iconleftModel.id].Add(iconleftModel);

        BuffTime buffTime;

        buffTime = new BuffTime();
        buffTime.id = iconleftModel.id;
        // Example: with currentTime at 1.0 and nothing pending, three models with id 5 get time
        // points 1.0, 1.07 and 1.14.
        buffTime.timepoint = FindLaterTime(buffTime.id);

        bufferList.Add(buffTime);
    }
    private float FindLaterTime(int id)
    {
        // Scans from the newest entry backwards, so the latest pending time for this id is found
        // first. With none pending, the tip is due now.
        index_buff = bufferList.Count - 1;

        while (index_buff >= 0)
        {
            if (bufferList[index_buff].id == id)
            {
                return bufferList[index_buff].timepoint + time_space;
            }

            index_buff--;
        }

        return currentTime;
    }
    public void Dequeue(IconLeftModel iconLeftModel)
    {
        iconLeftModel.pos = CameraObject.Instance.mCamera.WorldToScreenPoint(iconLeftModel.pos);
        iconLeftModel.pos = SingletonUnity<GameManager>.Instance.uiCamera.ScreenToWorldPoint(iconLeftModel.pos);
        iconLeftModel.pos.z = 0;
        if (this.pt >= this.poolQueue.Count) { return; }
        BattleTipsIconLeft block = this.poolQueue[this.pt];
        block.gameObject.SetActive(true);
        block.OnShow(iconLeftModel);
        this.pt++;
        if (this.pt >= this.deep) { this.pt = 0; }
    }
    private bool GetTips(int id)
    {
        if (bufferAera.ContainsKey(id) && bufferAera[id].Count > 0)
        {
            IconLeftModel iconLeftModel = bufferAera[id][0];

            if (bufferAera[id].Count > 1)
            {
                // Set to 0.7 while more tips with this id wait behind this one, and to 1 for the
                // last one.
                iconLeftModel.speed_percent = 0.7f;
            }
            else
            {
                iconLeftModel.speed_percent = 1;
            }
            
            Dequeue(iconLeftModel);
            bufferAera[id].RemoveAt(0);
            if (bufferAera[id].Count <= 0)
            {
                return true;
            }
            return false;
        }
        else
        {
            return true;
        }
    }
    void Update()
    {
        currentTime += Time.deltaTime;

        if (bufferList.Count > 0)
        {
            // Walks backwards so RemoveAt does not shift entries still to be checked. An entry
            // fires only when its time point is strictly before the clock, and each entry shows
            // one tip.
            index_buff = bufferList.Count - 1;

            while (index_buff >= 0)
            {
                if (bufferList[index_buff].timepoint < currentTime)
                {
                    GetTips(bufferList[index_buff].id);
                    bufferList.RemoveAt(index_buff);
                }

                index_buff--;
            }
        }
    }
}
