/*
 * Holds the client's copy of the secret-map state sent by the server: the position and level, the
 * heroes and soldiers on the formation, the ones already used, and the random and battle awards.
 * The Receive handlers overwrite or patch these lists and then raise SecretMapChannel events so
 * listeners can refresh, while the Send methods only build messages and pass them to Messenger.
 * After each change the formation list is sorted by descending minrange. Soldier entries are
 * identified by an npc number, which GetSoldierId maps into the level's soldier table at two
 * numbers per entry. GetFormationHeroList turns the formation into HeroCore objects, with hp taken
 * from the stored percent.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.secret;

public class SecretFormationCore : Singleton<SecretFormationCore>
{
    /// <summary>
    /// Position and level as last reported by S2CListSecret; a ServerLevel of 0 makes SoldierList
    /// fall back to the player's level.
    /// </summary>
    public int ServerPointId = 0;
    public int ServerCopyId = 0;
    public int ServerLevel = 0;
    /// <summary>
    /// Copy and map point of the battle being entered; SecretCore uses them to find the stage model
    /// and to fill the end message.
    /// </summary>
    public int CurSecretId = 0;
    public int CurSecretMapId = 0;
    /// <summary>
    /// Cleared while a formation request is pending, and set again by the reply or by the timer
    /// handler.
    /// </summary>
    public bool CanClick = true;
    public bool HeroEnough = false;
    public bool FormatEnough = false;
    public bool isBattle = false;
    public int currentPoint = 0;

    /// <summary>
    /// Backing list that SoldierList reuses and rebuilds on every read.
    /// </summary>
    private List<int> _SoldierList = new List<int>();

    private List<SecretMapModel> _secretMapModelList = new List<SecretMapModel>();
    private List<SecretRandomAward> _randomAwardList = new List<SecretRandomAward>();
    /// <summary>
    /// Heroes taken off the formation, with their last hp percent and anger.
    /// </summary>
    private List<SecretHero> _usedHeroNpcList = new List<SecretHero>();
    /// <summary>
    /// Heroes and soldiers currently on the formation, kept sorted by FormationSort.
    /// </summary>
    private List<SecretHero> _onFormaHeroNpcList = new List<SecretHero>();

    /// <summary>
    /// Battle awards from the last end reply; SecretCore's StageAwardList reads this list and
    /// clears it.
    /// </summary>
    public List<SecretAward> SecretAwardList = new List<SecretAward>();

    public void SendC2SSecretWar()
    {
        C2SSecretWar msg = new C2SSecretWar();
        msg.choose_type = 1;
        msg.point_id = CurSecretMapId;
        msg.copy_id = CurSecretId;
        Messenger<C2SSecretWar>.Invoke(ClientNetEvent.C2SSecretWar.ToString(), msg);
    }

    /// <summary>
    /// For hero_type 1 the hero's proto id is sent, otherwise its npc number; clicks stay blocked
    /// until the reply or the timer below.
    /// </summary>
    public void SendC2SSecretFormation(int choose_type, HeroCore heroCore, int hero_type, int HP, int anger)
    {
        CanClick = false;
        C2SSecretFormation msg = new C2SSecretFormation();
        msg.choose_type = choose_type;
        msg.hero_type = hero_type;
        msg.hero_id = hero_type == 1 ? heroCore.mProtoId : heroCore.npcIndex;
        msg.HP = HP;
        msg.anger = anger;

        Messenger<C2SSecretFormation>.Invoke(ClientNetEvent.C2SSecretFormation.ToString(), msg);
        Debug.Log("C2SSecretFormation == > choose_type:" + msg.choose_type + ",hero_type:"
        + msg.hero_type + ",hero_id:" + msg.hero_id + ",HP:" + msg.HP + ",anger:" + msg.anger);
        // Registered under the key ResetCanClickFlag so that the reply can clear it by that key;
        // its handler only sets CanClick back to true.
        Singleton<TimerInterval>.Instance.Add("ResetCanClickFlag", ResetCanClickFlagHandler, 0.25f, 0.25f, 1);
    }

    void ResetCanClickFlagHandler()
    {
        CanClick = true;
    }

    public void ReceiveS2CListSecret(S2CListSecret s2CListSecret)
    {
        ServerPointId = s2CListSecret.point_id;
        ServerCopyId = s2CListSecret.copy_id;
        ServerLevel = s2CListSecret.level;

        _randomAwardList = s2CListSecret.randomAward;

        // Raised after the fields are stored, so listeners read the new values.
        Messenger.Invoke(SecretMapChannel.Get("SecretGoToSence"));
    }

    public void ReceiveS2CSecretHero(S2CSecretHero s2CSecretHero)
    {
        _onFormaHeroNpcList.Clear();
        // The server list is sorted in place and kept; only after that is the used-hero list
        // requested, and its reply fills _usedHeroNpcList.
        _onFormaHeroNpcList = FormationSort(s2CSecretHero.onFormaHeroNpc);
        Messenger<C2SSecretUsedHero>.Invoke(ClientNetEvent.C2SSecretUsedHero.ToString(), new C2SSecretUsedHero());
    }

    public void ReceiveS2CSecretFormation(S2CSecretFormation msg)
    {
        // Every reply unblocks clicks and cancels the fallback timer, even one with hero_id 0 that
        // changes nothing else.
        CanClick = true;
        Singleton<TimerInterval>.Instance.Clear("ResetCanClickFlag");

        Debug.Log("choose_type:" + msg.choose_type + ",hero_id:" + msg.hero_id + ",hero_type:"
        + msg.hero_type + ",HP:" + msg.HP + ",anger:" + msg.anger);

        if (msg.hero_id == 0)
        {
            return;
        }

        // choose_type 0 adds a hero unless one with the same id and type is already there; any
        // other value removes the matching entries and moves them to the used list.
        if (msg.choose_type == 0)
        {
            for (int i = 0; i < _onFormaHeroNpcList.Count; i++)
            {
                SecretHero secretHero1 = _onFormaHeroNpcList[i];
                if (secretHero1.hero_id == msg.hero_id && secretHero1.hero_type == msg.hero_type)
                {
                    return;
                }
            }
            SecretHero secretHero = new SecretHero();
            secretHero.hero_id = msg.hero_id;
            secretHero.hero_type = msg.hero_type;
            secretHero.HP = msg.HP;
            secretHero.anger = msg.anger;
            _onFormaHeroNpcList.Add(secretHero);
        }
        else
        {
            // Walks backwards so that RemoveAt doesn't shift entries that have not been checked
            // yet.
            for (int i = _onFormaHeroNpcList.Count - 1; i >= 0; i--)
            {
                SecretHero secretHero1 = _onFormaHeroNpcList[i];
                if (secretHero1.hero_id == msg.hero_id && secretHero1.hero_type == msg.hero_type)
                {
                    _onFormaHeroNpcList.RemoveAt(i);
                    AddUsedHero(secretHero1);
                }
            }
        }

        // Re-sorted after each change, then the message is passed on through the SecretFormation
        // channel.
        _onFormaHeroNpcList = FormationSort(_onFormaHeroNpcList);
        Messenger<S2CSecretFormation>.Invoke(SecretMapChannel.Get("SecretFormation"), msg);
    }

    /// <summary>
    /// Bubble sort in place by descending minrange, swapping neighbours when the left one's
    /// minrange is smaller: minranges 2, 5, 3 become 5, 3, 2. Equal values keep their order, and
    /// the same list object is returned.
    /// </summary>
    List<SecretHero> FormationSort(List<SecretHero> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = 0; j < list.Count; j++)
            {
                if (j + 1 >= list.Count)
                {
                    break;
                }
                float minrange = GetMinrange(list[j]);
                float minrangeNext = GetMinrange(list[j + 1]);
                if (minrange < minrangeNext)
                {
                    SecretHero uI_SecretHero = list[j];
                    list[j] = list[j + 1];
                    list[j + 1] = uI_SecretHero;
                }

            }
        }

        return list;
    }

    /// <summary>
    /// A soldier (type 2) goes from npc number to soldier id, then to the monster's hero template;
    /// other types use hero_id directly. The hero table's minrange is returned.
    /// </summary>
    float GetMinrange(SecretHero secretHero)
    {
        int heroId = 0;
        if (secretHero.hero_type == 2)
        {
            heroId = CTable<int, MonsterModel, MonsterList>.Find(GetSoldierId(secretHero.hero_id)).hero;
        }
        else
        {
            heroId = secretHero.hero_id;
        }

        HeroModel heroModel = CTable<int, HeroModel, HeroList>.Find(heroId);
        return heroModel.minrange;
    }

    /// <summary>
    /// Uses the same mapping as GetMinrange but returns the hero template id itself.
    /// </summary>
    public int getTemplateId(SecretHero secretHero)
    {
        int heroId = 0;
        if (secretHero.hero_type == 2)
        {
            heroId = CTable<int, MonsterModel, MonsterList>.Find(GetSoldierId(secretHero.hero_id)).hero;
        }
        else
        {
            heroId = secretHero.hero_id;
        }

        return heroId;
    }

    public void ReceiveS2CSecretUsedHero(S2CSecretUsedHero s2CSecretUsedHero)
    {
        _usedHeroNpcList.Clear();
        _usedHeroNpcList = s2CSecretUsedHero.usedHeroNpc;

        Messenger.Invoke(SecretMapChannel.Get("UpdateUsedHero"));
    }

    public void ReceiveS2CSecretRandomAward(S2CSecretRandomAward randomAward)
    {
        // Drops every random award for the copy, going backwards so removals don't skip entries,
        // then raises RefreshMapAward.
        for (int i = _randomAwardList.Count - 1; i >= 0; i--)
        {
            SecretRandomAward secretRandomAward = _randomAwardList[i];
            if (secretRandomAward.copy_id == randomAward.copy_id)
            {
                _randomAwardList.RemoveAt(i);
            }
        }
        Messenger.Invoke(SecretMapChannel.Get("RefreshMapAward"));
    }

    public void ReceiveS2CSecretWarEnd(S2CSecretWarEnd msg)
    {
        // is_interrupt -1 resets GameStatus and returns to the secret map without raising
        // RefreshMapAward. Any other value stores the awards and raises that event, which is what
        // SecretCore waits for before showing the result panel.
        if (msg.is_interrupt == -1)
        {
            Singleton<GameStatus>.instance.Clear();
            Singleton<GameStatus>.Instance.Go(PartType.SecretMap);
        }
        else
        {
            SecretAwardList.Clear();

            SecretAwardList.AddRange(msg.secretAward);
            _randomAwardList = msg.randomAward;

            Messenger.Invoke(SecretMapChannel.Get("RefreshMapAward"));
        }
    }


    /// <summary>
    /// sign is matched against hero_id and the grid type against hero_type; both must match.
    /// </summary>
    public bool GetFormaUp(int sign, HeroGridType heroGridType)
    {
        for (int i = 0; i < _onFormaHeroNpcList.Count; i++)
        {
            SecretHero secretHero = _onFormaHeroNpcList[i];
            if (secretHero.hero_id == sign && secretHero.hero_type == (int)heroGridType)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 上阵数 >= 5 或该类型已满 则返回true 不可拖动
    /// 否则返回false 可拖动
    /// </summary>
    /// <param name="heroGridType"></param>
    /// <returns></returns>
    public bool GetHeroFull(HeroGridType heroGridType)
    {
        // Example: with 1 hero and 3 soldiers (4 in all), dragging a Hero is allowed because 1 <
        // 2, and with 2 heroes it is refused. For any type other than Hero, a count of 5 can't be
        // reached before the total check has already returned true.
        if (_onFormaHeroNpcList.Count >= 5)
        {
            return true;
        }
        else
        {
            int hero = 0;

            for (int i = 0; i < _onFormaHeroNpcList.Count; i++)
            {
                SecretHero secretHero = _onFormaHeroNpcList[i];
                if (secretHero.hero_type == (int)heroGridType)
                {
                    hero += 1;
                }
            }

            if (heroGridType == HeroGridType.Hero)
            {
                return (hero >= 2);
            }
            else
            {
                return (hero >= 5);
            }
        }
    }

    public int GetFormationCount
    {
        get { return _onFormaHeroNpcList.Count; }
    }

    /// <summary>
    /// Returns the list itself rather than a copy.
    /// </summary>
    public List<SecretHero> OnFormaHeroNpcList
    {
        get { return _onFormaHeroNpcList; }
    }

    /// <summary>
    /// Keeps one entry per id and type: an existing entry receives the new HP and anger, otherwise
    /// the hero is appended.
    /// </summary>
    public void AddUsedHero(SecretHero hero)
    {
        for (int i = 0; i < _usedHeroNpcList.Count; i++)
        {
            SecretHero s = _usedHeroNpcList[i];
            if (s.hero_id == hero.hero_id && s.hero_type == hero.hero_type)
            {
                s.HP = hero.HP;
                s.anger = hero.anger;
                return;
            }
        }
        _usedHeroNpcList.Add(hero);
    }

    /// <summary>
    /// Used heroes are checked before formation heroes, so the used entry wins when both lists hold
    /// the same id and type; returns null when neither list has it.
    /// </summary>
    public SecretHero GetUsedHero(int id, HeroGridType heroGridType)
    {
        for (int i = 0; i < _usedHeroNpcList.Count; i++)
        {
            SecretHero s = _usedHeroNpcList[i];
            if (s.hero_id == id && s.hero_type == (int)heroGridType)
            {
                return s;
            }
        }

        for (int i = 0; i < _onFormaHeroNpcList.Count; i++)
        {
            SecretHero secretHero = _onFormaHeroNpcList[i];
            if (secretHero.hero_id == id && secretHero.hero_type == (int)heroGridType)
            {
                return secretHero;
            }
        }

        return null;
    }

    /// <summary>
    /// Type 1 clones the player's hero and sets npcIndex to 0. Other types build a monster from the
    /// soldier table and keep the npc number in npcIndex, which EndStage uses to report the hero
    /// type back. HP is a percent of HpMax: 60 with HpMax 2000 gives 1200.
    /// </summary>
    public List<HeroCore> GetFormationHeroList()
    {
        List<HeroCore> heroCoreList = new List<HeroCore>();

        for (int i = 0; i < _onFormaHeroNpcList.Count; i++)
        {
            SecretHero secretHero = _onFormaHeroNpcList[i];
            HeroCore heroCore;
            if (secretHero.hero_type == 1)
            {
                heroCore = Singleton<PlayerCore>.Instance.CloneHero(secretHero.hero_id);
                heroCore.npcIndex = 0;
            }
            else
            {
                heroCore = new HeroCore();
                heroCore.InitMonsterData(GetSoldierId(secretHero.hero_id));
                heroCore.npcIndex = secretHero.hero_id;
            }

            if (heroCore == null)
            {
                continue;
            }
            heroCore.attribute[AttributeType.Hp] = secretHero.HP * heroCore.attribute[AttributeType.HpMax] / 100f;
            heroCore.attribute[AttributeType.Energy] = secretHero.anger;
            heroCoreList.Add(heroCore);
        }
        return heroCoreList;
    }

    /// <summary>
    /// True if any random award exists for the copy, whatever its is_get value.
    /// </summary>
    public bool GetAwardIsActive(int copyId)
    {
        for (int i = 0; i < _randomAwardList.Count; i++)
        {
            SecretRandomAward secretRandomAward = _randomAwardList[i];
            if (secretRandomAward.copy_id == copyId)
            {
                return true;
            }
        }
        return false;
    }

    public SecretRandomAward GetSecretRandomAward(int copyId)
    {
        for (int i = 0; i < _randomAwardList.Count; i++)
        {
            if (_randomAwardList[i].copy_id == copyId)
            {
                return _randomAwardList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Two consecutive npc numbers share one soldier entry: 1 and 2 map to index 0, and 3 and 4 to
    /// index 1 (3 / 2 = 1.5, rounded up to 2, minus 1).
    /// </summary>
    public int GetSoldierId(int npcNum)
    {
        int i = Mathf.CeilToInt(npcNum / 2f) - 1;
        return SoldierList[i];
    }

    /// <summary>
    /// 获取英雄 当前血量的百分比
    /// </summary>
    /// <param name="heroCore"></param>
    /// <returns></returns>
    public int GetHpRatio(HeroCore heroCore)
    {
        if (heroCore == null)
        {
            return 0;
        }
        float hp = heroCore.attribute[AttributeType.Hp];
        // Rounds up, so a hero with any hp left reports at least 1: hp 351 of 1000 gives 35.1,
        // which becomes 36. A null hero gives 0.
        int ratio = Mathf.CeilToInt((hp / heroCore.attribute[AttributeType.HpMax]) * 100);
        return ratio;
    }

    /// <summary>
    /// 根据 血量 百分比 获取英雄实际血量
    /// </summary>
    /// <param name="heroCore"></param>
    /// <param name="ratio"></param>
    /// <returns></returns>
    public float GetHp(HeroCore heroCore, int ratio)
    {
        if (heroCore == null)
        {
            return 0;
        }
        float b = heroCore.attribute[AttributeType.HpMax];
        // Turns a percent back into hp: ratio 35 with HpMax 1000 gives 350. Because the max is a
        // float, the division by 100 doesn't truncate.
        float hp = b * ratio / 100;
        return hp;
    }

    public List<int> SoldierList
    {
        get
        {
            // Level 0 means no level has come from the server yet, so the player's level is stored
            // and used instead.
            if (Singleton<SecretFormationCore>.Instance.ServerLevel == 0)
            {
                Singleton<SecretFormationCore>.Instance.ServerLevel = NetData.mPlayerData.mLevel;
            }
            SecretSoldierModel secretSoldierModel = CTable<int, SecretSoldierModel, SecretSoldierList>.Find(Singleton<SecretFormationCore>.Instance.ServerLevel);
            _SoldierList.Clear();
            // The soldier ids are parsed from the entry's soldier field with '-' as the separator;
            // the list is cleared and refilled on each read, so a list returned earlier changes on
            // the next read.
            _SoldierList.AddRange(CFTools.AddIntList(secretSoldierModel.soldier, '-'));

            return _SoldierList;
        }
    }

    /// <summary>
    /// True while any random award has is_get equal to 0.
    /// </summary>
    public bool HasAwardNoGet
    {
        get
        {
            for (int i = 0; i < _randomAwardList.Count; i++)
            {
                if (_randomAwardList[i].is_get == 0)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public static bool IsTest = false;
}
