/*
 * Holds the player's hero data in two layers: heroConfigDic keeps one HeroCore per hero table row,
 * built by InitHeroConfig and then updated with server HeroInfo, while heroDic holds battle
 * instances keyed by a running counter id. Battle code registers an instance through Create,
 * CreateMonster or CreateData, which assign the id and add the entry before CreateView builds the
 * avatar from it, and RemoveView and RemoveData take it down again. Monster configs are built on
 * demand and cached per monster and npc index. Equip usage per equip id is tracked from
 * EquipStatusChanged messages, and several list getters filter owned or unowned heroes and return
 * clones of them.
 */
using game.module.equip;
using System;
using System.Collections.Generic;
using UnityEngine;

using game.module.question;

public class PlayerCore : Singleton<PlayerCore> {
    /// <summary>
    /// Keyed by equip id; each EquipUse keeps the hero ids gathered by
    /// OnUpdateEquipUseStatusHandler.
    /// </summary>
    private Dictionary<int, EquipUse> _equipUseDic = new Dictionary<int, EquipUse>();
    public PlayerCore ():base() {
        // Removing before adding means the handler is registered only once for this instance,
        // because delegates over the same instance and method compare equal.
        Messenger<EquipStatusMsg>.RemoveListener(CommonChannel.Get("EquipStatusChanged"), new Callback<EquipStatusMsg>(OnUpdateEquipUseStatusHandler));
        Messenger<EquipStatusMsg>.AddListener(CommonChannel.Get("EquipStatusChanged"), new Callback<EquipStatusMsg>(OnUpdateEquipUseStatusHandler));
    }
    /// <summary>
    /// Table id to HeroCore; these pre-battle config entries are the ones that server data is
    /// written into.
    /// </summary>
    public Dictionary<int, HeroCore> heroConfigDic = new Dictionary<int, HeroCore>();
    //怪物卡牌配置
    private Dictionary<string, HeroCore> _monsterConfigDic = new Dictionary<string, HeroCore>();
    //战斗时使用
    private int counter;
    /// <summary>
    /// Battle instances keyed by the counter id, not by table id.
    /// </summary>
    public Dictionary<int, HeroCore> heroDic = new Dictionary<int, HeroCore>();
    //卡牌配置
    public void InitHeroConfig() {
        // Clearing first lets this run again; Dictionary.Add throws if the table lists the same id
        // twice.
        heroConfigDic.Clear();
        foreach (var item in CTable<int, HeroModel, HeroList>.list) {
            HeroCore hero = new HeroCore(item.id);
            heroConfigDic.Add(item.id, hero);
        }
    }
    /// <summary>
    /// Needs InitHeroConfig first: when template_id has no config entry the info is dropped and
    /// null is returned.
    /// </summary>
    public HeroCore UpdateHeroNetData(HeroInfo info) {
        HeroCore hero = FindHeroCore(info.template_id);
        if (hero != null) {
            hero.InitNetData(info);
        }
        return hero;
    }
    /// <summary>
    /// Same as UpdateHeroNetData for every entry of NetData.mHeroInfoList, skipping infos with no
    /// config entry.
    /// </summary>
    public void UpdateAllHeroNetData() {
        HeroCore hero;
        for (int i = 0; i < NetData.mHeroInfoList.Count; i++) {
            hero = FindHeroCore(NetData.mHeroInfoList[i].template_id);
            if (hero != null) {
                hero.InitNetData(NetData.mHeroInfoList[i]);
            }
        }
    }
    //battle module
    public int Create(HeroCore heroCore, Vector3 position, AvatarType avatarType, Vector3 _direction) {
        // The id must be set and the entry added before CreateView, which finds the hero in
        // heroDic by id and would otherwise build no avatar.
        counter++;
        heroCore.id = counter;

        heroCore.avatarType = avatarType;
        heroDic.Add(heroCore.id, heroCore);
        // CreateView sets heroCore.avatar, which the help id assignment below depends on.
        CreateView(heroCore.id, position, _direction);

        //关卡血条引导士气显示
        heroCore.avatar.help_id = heroCore.heroModel.helpid;

        //boss：初始化boss血条
        if (avatarType == AvatarType.ENEMY &&
            heroCore.monsterType == MonsterType.Boss) {
            // Only an enemy whose monsterType is Boss announces a blood bar; the message carries
            // the id, the fragment count and table id from monsterModel, and the current Hp
            // attribute.
            InitBossBloodMsg msg;
            msg = new InitBossBloodMsg();
            msg.id = heroCore.id;          
            msg.count_blood = heroCore.monsterModel.blood_fragment;
            msg.tableId = heroCore.monsterModel.hero;
            msg.Hp = heroCore.attribute[AttributeType.Hp];
            Messenger<InitBossBloodMsg>.Invoke(StageChannel.Get(StageMsg.init_boss_blood), msg);
        }
        return heroCore.id;
    }
    public int Create(int tableid, Vector3 position, AvatarType avatarType, Vector3 _direction) {
        HeroCore hero = CreateData(tableid);
        // avatarType has to be set before CreateView, which copies it onto the avatar.
        hero.avatarType = avatarType;
        CreateView(hero.id, position, _direction);
        return hero.id;
    }
    public int CreateMonster(int monsterid, Vector3 position, AvatarType avatarType, Vector3 _direction) {
        HeroCore hero = new HeroCore();
        hero.avatarType = avatarType;
        // Monster data is filled before the id is assigned and the entry registered, then the
        // avatar is built from heroModel like any other hero.
        hero.InitMonsterData(monsterid);
        counter++;
        hero.id = counter;
        heroDic.Add(hero.id, hero);
        CreateView(hero.id, position, _direction);
        return hero.id;
    }
    /// <summary>
    /// Registers a table hero in heroDic with a fresh counter id but builds no avatar; Create(int,
    /// ...) adds the view.
    /// </summary>
    public HeroCore CreateData(int tableid) {
        HeroCore hero = new HeroCore(tableid);
        counter++;
        hero.id = counter;
        heroDic.Add(hero.id, hero);
        return hero;
    }
    //战斗模块使用
    public HeroCore CreateData(HeroCore hero) {
        counter++;
        hero.id = counter;
        heroDic.Add(hero.id, hero);
        return hero;
    }
    /// <summary>
    /// Drops only the entry; RemoveView called afterwards can no longer reach the avatar, so views
    /// are removed while the entry still exists.
    /// </summary>
    public void RemoveData(int id) {
        if (heroDic.ContainsKey(id)) {
            heroDic.Remove(id);
        }
    }
    /// <summary>
    /// Does nothing for an unknown id. The prefab comes from heroModel.prefab through the model
    /// table, and the avatar gets the hero's type and heroModel.minrange as fight distance before
    /// InitView ties it to the id.
    /// </summary>
    public void CreateView(int id, Vector3 position, Vector3 _direction) {
        if (heroDic.ContainsKey(id)) {
            HeroCore hero = heroDic[id];
            ModelModel model = CTable<int, ModelModel, ModelList>.Find(hero.heroModel.prefab);
            hero.avatar = Singleton<ModelManager>.Instance.Create<AvatarBase>(model.name, position, _direction);
            hero.avatar.avatarType = hero.avatarType;
            hero.avatar.fightDistance = hero.heroModel.minrange;
            hero.avatar.InitView(hero.id);
        }
    }
    public void RemoveView(int id) {
        if (heroDic.ContainsKey(id)) {
            // The entry stays in heroDic with a null avatar, so the data outlives its view.
            if (heroDic[id].avatar != null) {
                heroDic[id].avatar.Remove();
            }
            heroDic[id].avatar = null;
        }
    }
    public void RemoveAllView() {
        // Enumerating heroDic is valid here because RemoveView only changes a HeroCore's avatar
        // and never adds or removes keys.
        foreach (KeyValuePair<int, HeroCore> hero in heroDic) {
            RemoveView(hero.Key);
        }
    }
    //找到
    public HeroCore FindHero(int id) {
        if (heroDic.ContainsKey(id)) {
            return heroDic[id];
        }
        return null;
    }
    public List<HeroCore> GetBatlleHero() {
        // A copy of the values, so callers can add or remove heroDic entries while walking the
        // result.
        return new List<HeroCore>(heroDic.Values);
    }
    //通过战斗中出生的protoId找回原来的实例
    public HeroCore FindBattleHero(int id) {
        // Linear scan returning the first instance whose mProtoId matches, or null.
        foreach (KeyValuePair<int, HeroCore> hero in heroDic) {
            if (hero.Value.mProtoId == id) {
                return hero.Value;
            }
        }
        return null;
    }
    //战斗前配置
    public HeroCore FindHeroCore(int heroId) {
        if (heroConfigDic.ContainsKey(heroId)) {
            return heroConfigDic[heroId];
        }
        return null;
    }
    //战斗前服务器传来用于缓存旧数据的HeroInfo
    public HeroInfo FindOldHeroInfo(int heroId) {
        if (heroConfigDic.ContainsKey(heroId)) {
            HeroCore heroCore = heroConfigDic[heroId];
            return heroCore.mOldHeroInfo;
        }
        return null;
    }
    //战斗时怪物配置
    public HeroCore FindMonster(int monsterId, int npcIndex = 1) {
        // The cache key joins id and npc index, for example monster 1001 with index 2 gives
        // "1001_2", so one monster gets a separate entry per index.
        string key = monsterId + "_" + npcIndex;
        if (_monsterConfigDic.ContainsKey(key)) {
            return _monsterConfigDic[key];
        }
        MonsterModel model = CTable<int, MonsterModel, MonsterList>.Find(monsterId);
        // A row id of 0 is treated as not found; such misses are logged and not cached, so each
        // later call repeats the lookup and the log.
        if (model.id == 0) {
            Debug.LogError("怪物配置不存在,id:" + monsterId);
            return null;
        }
        HeroCore monster = new HeroCore();
        monster.InitMonsterData(monsterId);
        monster.npcIndex = npcIndex;
        _monsterConfigDic.Add(key, monster);
        return monster;
    }
    /// <summary>
    /// 模糊查找HeroCore,从heroConfigDic和_monsterConfigDic中查找
    /// </summary>
    public HeroCore FindVagueHeroCore(int id, int npcIndex = 1) {
        // Config heroes win over monsters with the same id; the monster fallback may create and
        // cache a new monster entry.
        HeroCore hero = FindHeroCore(id);
        if (hero != null) {
            return hero;
        }
        hero = FindMonster(id, npcIndex);
        if (hero != null) {
            return hero;
        }
        return null;
    }
    /// <summary>
    /// Scans the server list directly, so the result reflects NetData rather than heroConfigDic.
    /// </summary>
    public HeroInfo FindHeroInfo(int template_id) {
        List<HeroInfo> heroInfos = NetData.mHeroInfoList;
        foreach (HeroInfo item in heroInfos) {
            if (item.template_id == template_id) {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// 通过表id找到卡牌
    /// </summary>
    public HeroCore FindHeroByDataID(int id) {
        // Searches battle instances by table id; List.Find returns the first match in the copied
        // list, or null.
        List<HeroCore> heroList = new List<HeroCore>(heroDic.Values);
        HeroCore hero = heroList.Find(delegate (HeroCore A)  //匿名方法，就是讲方法作为参数参入方法；
        {           //如果A满足条件返回true
            if (A.heroModel.id == id) {
                return true;
            }
            return false;
        });
        return hero;
    }
    //通过ID直接找到avatar
    public AvatarBase Find(int id) {
        if (heroDic.ContainsKey(id)) {
            return heroDic[id].avatar;
        }
        return null;
    }
    //找到建筑物
    public HeroCore FindBuilding() {
        List<HeroCore> heroList = new List<HeroCore>(heroDic.Values);
        // Returns the first battle instance whose heroModel.building is 1, or null.
        HeroCore hero = heroList.Find(delegate (HeroCore A) { if (A.heroModel.building == 1) { return true; } return false; });
        return hero;
    }
    //清理数据
    public override void Clear() {
        // Only battle instances are dropped; heroConfigDic, the monster cache, the equip usage map
        // and counter are kept.
        base.Clear();
        heroDic.Clear();
    }

    /// <summary>
    /// Returns null for equip ids the status handler has never seen.
    /// </summary>
    public EquipUse GetEquipUse(int itemId) {
        if (_equipUseDic.ContainsKey(itemId)) {
            return _equipUseDic[itemId];
        }
        return null;
    }
    private void OnUpdateEquipUseStatusHandler(EquipStatusMsg msg) {
        EquipUse equipUse;
        // For a known equip id, an Equiped status removes the hero id and any other status adds it
        // once, so the list holds heroes whose latest status for this equip is not Equiped; the
        // first message for an equip id creates the entry and adds the hero whatever the status.
        if (_equipUseDic.ContainsKey(msg.EquipId)) {
            equipUse = _equipUseDic[msg.EquipId];
            if (msg.EquipStatus == EquipStatus.Equiped) {
                if (equipUse.heroIdList.Contains(msg.HeroId)) {
                    equipUse.heroIdList.Remove(msg.HeroId);
                }
            } else {
                if (!equipUse.heroIdList.Contains(msg.HeroId)) {
                    equipUse.heroIdList.Add(msg.HeroId);
                }
            }
        } else {
            equipUse = new EquipUse();
            equipUse.EquipId = msg.EquipId;
            equipUse.heroIdList.Add(msg.HeroId);
            _equipUseDic.Add(msg.EquipId, equipUse);
        }
    }
    //克隆一个卡牌，不对源卡牌进行修改
    public HeroCore CloneHero(int id) {
        // Builds a new HeroCore from the server info whose template_id equals id and copies the
        // old info from the config entry; returns null when no info matches, and expects
        // heroConfigDic to hold id whenever one does.
        HeroInfo info = NetData.mHeroInfoList.Find(delegate (HeroInfo A) { if (A.template_id == id) { return true; } return false; });
        HeroCore hero = null;
        if (info != null) {
            hero = new HeroCore(info);
            hero.mOldHeroInfo = heroConfigDic[id].mOldHeroInfo;
        }
        return hero;
    }

    /// <summary>
    /// 获取可以装备装备的卡牌列表
    /// </summary>
    public List<HeroCore> GetCanEquipHeroList {
        get {
            List<HeroCore> tempHeroList = new List<HeroCore>();
            List<HeroInfo> heroInfo = GetOwnHeroInfoTypeList(HeroStanceType.None);
            for (int i = 0; i < heroInfo.Count; i++) {
                HeroCore heroCore = FindHeroCore(heroInfo[i].template_id);
                if (heroCore == null) {
                    continue;
                }
                // UpdateEquipStatus refreshes each slot's equipStatus before the check; the first
                // slot in Equip status adds one clone of the hero and breaks the inner loop.
                heroCore.UpdateEquipStatus();
                for (int j = 0; j < heroCore.mEquip.Count; j++) {
                    EquipData equip = heroCore.mEquip[j];
                    if (equip == null) {
                        continue;
                    }
                    if (equip.equipStatus == EquipStatus.Equip) {
                        tempHeroList.Add(CloneHero(heroCore.mProtoId));
                        break;
                    }
                }
            }
            return tempHeroList;
        }
    }

    public List<HeroCore> GetCanHeChengEquipList {
        get {
            List<HeroCore> tempHeroList = new List<HeroCore>();
            List<HeroInfo> heroInfo = GetOwnHeroInfoTypeList(HeroStanceType.None);
            for (int i = 0; i < heroInfo.Count; i++) {
                HeroCore heroCore = FindHeroCore(heroInfo[i].template_id);
                if (heroCore == null) {
                    continue;
                }
                heroCore.UpdateEquipStatus();
                for (int j = 0; j < heroCore.mEquip.Count; j++) {
                    EquipData equip = heroCore.mEquip[j];
                    if (equip == null) {
                        continue;
                    }
                    // Same walk as GetCanEquipHeroList, but a slot in CanHeCheng status qualifies
                    // the hero.
                    if (equip.equipStatus == EquipStatus.CanHeCheng) {
                        tempHeroList.Add(CloneHero(heroCore.mProtoId));
                        break;
                    }
                }
            }
            return tempHeroList;
        }
    }

    public List<HeroCore> GetCanAdvancedHeroList {
        get {
            List<HeroCore> tempHeroList = new List<HeroCore>();
            List<HeroInfo> heroInfo = GetOwnHeroInfoTypeList(HeroStanceType.None);
            for (int i = 0; i < heroInfo.Count; i++) {
                HeroCore heroCore = FindHeroCore(heroInfo[i].template_id);
                if (heroCore == null) {
                    continue;
                }
                // Counts Equiped slots from the first one and stops at the first other status, so
                // only an unbroken run of 6 qualifies; five Equiped slots followed by an Equip
                // slot give 5 and the hero is left out. No UpdateEquipStatus call is made here, so
                // the last stored statuses are used.
                int equipedCounter = 0;
                for (int j = 0; j < heroCore.mEquip.Count; j++) {
                    EquipData equip = heroCore.mEquip[j];
                    if (equip.equipStatus == EquipStatus.Equiped) {
                        equipedCounter++;
                    } else {
                        break;
                    }
                }
                if (equipedCounter == 6) {
                    tempHeroList.Add(CloneHero(heroCore.mProtoId));
                }
            }
            return tempHeroList;
        }
    }

    public List<HeroCore> GetCanElevationHeroList {

        get {
            List<HeroCore> tempHeroList = new List<HeroCore>();
            List<HeroInfo> heroInfo = GetOwnHeroInfoTypeList(HeroStanceType.None);
            for (int i = 0; i < heroInfo.Count; i++) {
                HeroCore heroCore = FindHeroCore(heroInfo[i].template_id);
                if (heroCore == null) {
                    continue;
                }
               // The owned soul count falls back to 0 when the item is missing; a hero qualifies
               // when it owns at least the needed fragments and its evolution_grade is still below
               // HeroCore.mMaxStar.
               ProtoItemInfo heroSoul= ItemsCore.Instance.FindProtoItemInfo(heroCore.heroModel.soul);
                int ownCount = heroSoul == null?0:heroSoul.count;
                int needCount = GameAssistManager.GetEvolutionNeedFragmentNum(heroCore.mHeroInfo.template_id);

                if (ownCount >= needCount && heroCore.mHeroInfo.evolution_grade < HeroCore.mMaxStar) {
                    tempHeroList.Add(CloneHero(heroCore.mProtoId));
                }
            }
            return tempHeroList;
        }
    }

    /// <summary>
    /// 获取未拥有可以得到的英雄
    /// </summary>
    public List<HeroCore> GetNoOwnButCanGetHeroList {
        get {
            List<HeroCore> tempHeroList = new List<HeroCore>();
            List<HeroCore> noOwnHeroList = GetNoOwnHeroCoreList();
            //未拥有卡牌
            for (int i = 0; i < noOwnHeroList.Count; i++) {
                HeroCore heroCore = noOwnHeroList[i];
                // An unowned hero qualifies once its owned fragments reach the needed count.
                if (heroCore.OwnFragmentCount >= heroCore.NeedFragmentCount) {
                    tempHeroList.Add(CloneHero(heroCore.mProtoId));
                }
            }
            return tempHeroList;
        }
    }
    //排除神明
    public List<HeroInfo> GetOwnHeroInfoTypeList(HeroStanceType heroStanceType) {
        List<HeroInfo> tempHeroInfo = NetData.mHeroInfoList;
        List<HeroInfo> _tempHeroInfo = new List<HeroInfo>();
        foreach (HeroInfo info in tempHeroInfo) {
            // Template ids of 4000 and above are skipped. A hero is kept when heroModel.position
            // equals the stance value, and a stance whose int value is 0 keeps every hero; the
            // config lookup expects an entry for each remaining info.
            if (info.template_id >= 4000) {
                continue;
            }
            HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHeroCore(info.template_id);
            //不是神明，并且是指定位置
            if (heroCore.heroModel.position == (int)heroStanceType || (int)heroStanceType ==0) {
                _tempHeroInfo.Add(info);
            }
        }
        return _tempHeroInfo;
    }
	// 获取未拥有的英雄的所有HeroCore列表
    public List<HeroCore> GetNoOwnHeroCoreList() {
        List<HeroCore> noOwnHeroCoreList = new List<HeroCore>();
        //未拥有卡牌
        foreach (KeyValuePair<int, HeroCore> item in Singleton<PlayerCore>.Instance.heroConfigDic) {
            //除去巫神
            if (item.Value.heroModel.id >= 4000) {
                continue;
            }
            // A config hero counts as unowned when no server HeroInfo has its table id as
            // template_id.
            HeroInfo heroInfo = NetData.mHeroInfoList.Find(delegate (HeroInfo A) { if (A.template_id == item.Key) { return true; } return false; });
            if (heroInfo != null) {
                continue;
            }
            noOwnHeroCoreList.Add(item.Value);
        }

        // The filtered list is replaced by the one returned from
        // GameAssistManager.HeroListSortToNotHave.
        noOwnHeroCoreList = GameAssistManager.HeroListSortToNotHave(noOwnHeroCoreList);

        return noOwnHeroCoreList;
    }
}
