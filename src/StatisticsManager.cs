/*
 * Accumulates per-hero damage statistics for the current battle, keyed by hero id, and answers
 * lookups by id or by table id and side. Recording only happens after SetWave gives a wave other
 * than -1, and Clear returns to that idle state. RealAdd also forwards each player-side hit during
 * a boss battle as an update_boss_attack message.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatisticsManager : Singleton<StatisticsManager> {

    public Dictionary<int, StatisticsModel> data = new Dictionary<int, StatisticsModel>();

    /// <summary>
    /// -1 means no wave has started, which makes Add and RealAdd ignore their input.
    /// </summary>
    public int WaveNumber = -1;//波数

    public void SetWave(int _wave)
    {
        WaveNumber = _wave;
    }

    public void Add(DamageData damage, float atk)
    {

        if (WaveNumber == -1)
        {
            return;
        }

        // Damage may arrive negative, so its magnitude is stored: -120 adds 120.
        atk = Mathf.Abs(atk);

        if (data.ContainsKey(damage.heroID))
        {

            // The entry is read, changed and stored back, so the update holds even if
            // StatisticsModel is a value type.
            StatisticsModel m = data[damage.heroID];
            m.attack += atk;
            data[damage.heroID] = m;
        }
        else
        {
            StatisticsModel m;
            m = new StatisticsModel();
            m.id = damage.heroID;
            m.avatarType = damage.avatarType;
            m.tableId = damage.tableID;
            m.attack = atk;

            data.Add(damage.heroID, m);
        }
    }

    public void RealAdd(DamageData damage, float realAtk, float currentBlood)
    {

        //超出血量
        if (Mathf.Abs(currentBlood) < Mathf.Abs(realAtk))
        {
            realAtk = Mathf.Abs(currentBlood);
        }
        else
        {
            realAtk = Mathf.Abs(realAtk);
        }



        //排除在未开始状态时
        if (WaveNumber == -1)
        {
            return;
        }


        if (data.ContainsKey(damage.heroID))
        {

            StatisticsModel m = data[damage.heroID];
            m.realattack += realAtk;
            data[damage.heroID] = m;
        }
        else
        {
            StatisticsModel m;
            m = new StatisticsModel();
            m.id = damage.heroID;
            m.avatarType = damage.avatarType;
            m.tableId = damage.tableID;
            m.realattack = realAtk;

            data.Add(damage.heroID, m);
        }

        // The clamped value, not the raw hit, is what the boss message carries.
        SendBossAttack(data[damage.heroID], realAtk);
    }
    /// <summary>
    /// 根据武将id获取输出值
    /// </summary>
    /// <param name="tableId"></param>
    /// <returns></returns>
    public int GetTotalAtkByID(int id)
    {
        if (data.ContainsKey(id))
        {
            // The total is floored, so 99.7 becomes 99.
            return Mathf.FloorToInt(data[id].attack);
        }
        else 
        {
            return 0;
        }
    }

    /// <summary>
    /// 根据武将表格ID和类型，求出唯一统计值
    /// </summary>
    /// <param name="tableId"></param>
    /// <returns></returns>
    public int GetTotalAtkByTableID(int tableId, AvatarType avatarType)
    {
        // Returns the first entry matching both table id and side; later matches are ignored, and
        // no match gives 0.
        List<StatisticsModel> li = new List<StatisticsModel>(data.Values);

        for (int i = 0; i < li.Count; i++)
        {
            if (li[i].tableId == tableId)
            {
                if (li[i].avatarType == avatarType)
                {
                    return Mathf.FloorToInt(li[i].attack);
                }
            }
        }

        return 0;
    }

    public StatisticsModel GetStatisticsModel(int tableId, AvatarType avatarType)
    {
        List<StatisticsModel> li = new List<StatisticsModel>(data.Values);

        for (int i = 0; i < li.Count; i++)
        {
            if (li[i].tableId == tableId)
            {
                if (li[i].avatarType == avatarType)
                {
                    return li[i];
                }
            }
        }

        // A default model signals no match instead of null.
        return new StatisticsModel();
    }

    public StatisticsModel GetStatisticsModel(int id)
    {
        List<StatisticsModel> li = new List<StatisticsModel>(data.Values);

        for (int i = 0; i < li.Count; i++)
        {
            if (li[i].id == id)
            {
                return li[i];
            }
        }

        return new StatisticsModel();
    }
    /// <summary>
    /// 获取最高攻击力
    /// </summary>
    /// <returns></returns>
    public int GetMaxAttack()
    {
        // Starting at 0 makes an empty table return 0.
        float max = 0.0f;
        List<StatisticsModel> li = new List<StatisticsModel>(data.Values);
        for (int i = 0; i < li.Count; i++)
        {
            if (li[i].attack > max)
            {
                max = li[i].attack;
            }
        }

        return Mathf.FloorToInt(max);
    }

    /// <summary>
    /// 发送BOSS对玩家有效伤害
    /// </summary>
    /// <param name="_attack"></param>
    public void SendBossAttack(StatisticsModel _model, float _realattack)
    {
        // Only player-side damage during the BossBattle status is sent.
        if (_model.avatarType == AvatarType.PLAYER && Singleton<GameStatus>.Instance.Status == PartType.BossBattle)
        {
            UpdateBossAttackMsg m = new UpdateBossAttackMsg();
            m.attack = _realattack;
            Messenger<UpdateBossAttackMsg>.Invoke(StageChannel.Get(StageMsg.update_boss_attack), m);
        }
    }

    public void Clear()
    {
        data.Clear();
        WaveNumber = -1;
    }
}
