/*
 * A plus/minus counter for the sweep count, shown as "current/limit". Each enable re-reads both
 * values from LaboratoryCore. Every button step writes the current value back to
 * LaboratoryCore.sweep_cnt and broadcasts SweepCnt. A SweepOver message recalculates the limit and
 * clamps the current value to it.
 */
using UnityEngine;
using game.module.boss;

public class JiaAndJianBtn : MonoBehaviour {
    /// <summary>
    /// 减号
    /// </summary>
    public GameObject btnL;
    /// <summary>
    /// 加号
    /// </summary>
    public GameObject btnR;
    /// <summary>
    /// 次数
    /// </summary>
    public UILabel num;


    /// <summary>
    /// Despite its name, this holds the currently chosen count, the number left of the slash. The
    /// buttons keep it between 1 and _maxNum.
    /// </summary>
    private int _minNum;
    private int _maxNum;
    private int _bossId;

    #region 重载方法
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means only visible counters react to sweep
    /// results.
    /// </summary>
    private void OnEnable()
    {
        Messenger<S2CBossPointChoose>.AddListener(BossMapChannel.Get(BossMapMsg.SweepOver), FreshSweepCnt);
        Init();
    }

    private void OnDisable()
    {
        Messenger<S2CBossPointChoose>.RemoveListener(BossMapChannel.Get(BossMapMsg.SweepOver), FreshSweepCnt);
    }

    void Awake()
    {
        UIEventListener.Get(btnL).onClick = OnCutDownClick;
        UIEventListener.Get(btnR).onClick = OnAddClick;

    }
    #endregion

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        _minNum = Singleton<LaboratoryCore>.Instance.sweep_cnt;
        _maxNum = Singleton<LaboratoryCore>.Instance.sweepMaxNum;
        _bossId = Singleton<LaboratoryCore>.Instance.currentBossId;

        num.text = _minNum + "/" + _maxNum;
    }

    /// <summary>
    /// 刷新
    /// </summary>
    private void FreshSweepCnt(S2CBossPointChoose info)
    {
        // The limit is the table's num minus the boss's channel_cnt. For example, num 10 with
        // channel_cnt 7 gives 3. A current value of 5 is then clamped to "3/3", while 2 stays
        // "2/3".
        if(CTable<int, laboratoryTotalModel, laboratoryTotalList>.Find(info.boss_id).num - Singleton<LaboratoryCore>.Instance.getMsgByBossId(info.boss_id).channel_cnt > 0)
        {
            this._maxNum = CTable<int,laboratoryTotalModel,laboratoryTotalList>.Find(info.boss_id).num - Singleton<LaboratoryCore>.Instance.getMsgByBossId(info.boss_id).channel_cnt;
            if (_minNum < _maxNum)
            {
                Singleton<LaboratoryCore>.Instance.sweep_cnt = _minNum;
                num.text = _minNum + "/" + _maxNum;
            }
            else
            {
                _minNum = _maxNum;
                Singleton<LaboratoryCore>.Instance.sweep_cnt = _maxNum;
                num.text = _maxNum + "/" + _maxNum;
            }
        }
        else
        {
            // When no attempts remain, both values drop to 0, so neither button can change them.
            _minNum = _maxNum = 0;
            num.text = "0/0";
        }
    }

    /// <summary>
    /// 设置扫荡信息
    /// </summary>
    public void setSweepInfo(int bossId)
    {
        // Only the label is updated. _minNum and _maxNum keep the values from Init, so the buttons
        // still use those bounds.
        BossLogMsg msg = Singleton<LaboratoryCore>.Instance.getMsgByBossId(bossId);
        if (msg == null)
        { num.text = "0/0"; }
        else
        {
            // Any nonzero remainder shows sweep_cnt over the remainder; a zero remainder shows
            // "0/0".
            if (CTable<int, laboratoryTotalModel, laboratoryTotalList>.Find(bossId).num - msg.channel_cnt != 0)
            {
                num.text = Singleton<LaboratoryCore>.Instance.sweep_cnt + "/" + (CTable<int, laboratoryTotalModel, laboratoryTotalList>.Find(bossId).num - msg.channel_cnt);
            }
            else
            {
                num.text = 0 + "/" + 0;
            }
        }
    }


    #region 按钮回调
    /// <summary>
    /// 减号回调
    /// </summary>
    private void OnCutDownClick(GameObject target)
    {
        CutDownNum();

    }

    /// <summary>
    /// 加号回调
    /// </summary>
    private void OnAddClick(GameObject target)
    {
        AddNum();
    }
    #endregion

    #region 业务
    private void CutDownNum()
    {
        // Below or at 1 the press is ignored, so the count never drops under 1 by this button.
        if (_minNum <= 1) return;
        _minNum--;
        Singleton<LaboratoryCore>.Instance.sweep_cnt = _minNum;
        num.text = _minNum + "/" + _maxNum;
        Messenger.Invoke(BossMapChannel.Get(BossMapMsg.SweepCnt));
    }

    private void AddNum()
    {
        // At the limit the press is ignored. With a limit of 0, this button does nothing.
        if (_minNum >= _maxNum) return;
        _minNum++;
        Singleton<LaboratoryCore>.Instance.sweep_cnt = _minNum;
        num.text = _minNum + "/" + _maxNum;
        Messenger.Invoke(BossMapChannel.Get(BossMapMsg.SweepCnt));

    }
    #endregion
}
