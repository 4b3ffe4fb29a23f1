/*
 * Runs the laboratory boss battle from request to result. SendStartBattle rebuilds playerlist from
 * the selected defence heroes and monsterList from the stage's battle row, then sends the start
 * request. Init hands those same lists to BattleCore and loads the scene and camera from the stage
 * row for LaboratoryCore.point_id. SendEndBattle subscribes to the server's end reply, grades the
 * result by counting dead heroes and sends the end request. OnS2CBossWarEndHandler then shows the
 * result panel.
 */
using System.Collections.Generic;
using UnityEngine;
using game.module.boss;


public class BossBattleCore : Singleton<BossBattleCore>
{
	/// <summary>
	/// BattleCore keeps and sorts this same list object in Init, so its order can change after Init
	/// runs.
	/// </summary>
	public  List<HeroCore> playerlist = new List<HeroCore>();
	public  List<HeroCore> monsterList = new List<HeroCore>();
	private string strScene = "Scene50";

	/// <summary>
	/// Refilled on each SendEndBattle call. GetHeroDataList builds its own local list with the same
	/// name.
	/// </summary>
	List<HeroData> _HeroDataList = new List<HeroData> ();

	public BossBattleCore()
	{
		
	}
	
	public void Init()
	{
		
		Singleton<BattleCore>.Instance.SetPlayer(playerlist);
		Singleton<BattleCore>.Instance.SetMonster(monsterList);
		Singleton<BattleCore>.Instance.currentNumber = 0;
			int bossId = Singleton<LaboratoryCore>.Instance.point_id; //确定显示关卡
			laboratoryStageModel smodel = CTable<int, laboratoryStageModel, laboratoryStageList>.Find(bossId);
			Singleton<ResBuffLoader>.Instance.LoadBattleHeroCore(playerlist);
			Singleton<ResBuffLoader>.Instance.LoadBattleHeroCore(monsterList);
			Singleton<SceneManager>.Instance.Create(smodel.scene);
			SingletonUnity<CameraBossSetting>.Instance.Set(smodel.scene);

	}

    public void SendStartBattle()
    {
        // With no defence heroes selected, neither list is rebuilt and nothing is sent; only the
        // tip is shown.
        if (Singleton<SelectHeroCore>.Instance.DefenceHeroListId.Count > 0)
        {
            playerlist.Clear();
            for (int i = 0; i < Singleton<SelectHeroCore>.Instance.DefenceHeroListId.Count; i++)
            {
                // Each selected hero id is cloned through PlayerCore, so the battle roster is
                // separate from the hero objects looked up by id.
                HeroCore _hero = Singleton<PlayerCore>.Instance.CloneHero(Singleton<SelectHeroCore>.Instance.DefenceHeroListId[i]);
                playerlist.Add(_hero);
            }
            laboratoryStageModel _laboratoryModel = CTable<int, laboratoryStageModel, laboratoryStageList>.Find(Singleton<LaboratoryCore>.Instance.point_id);
			BattleMonsterModel _BattleModel = CTable<int,BattleMonsterModel,BattleMonsterList>.Find(_laboratoryModel.battles);
			// The battle row's monster field is read as a single id and parsed with int.Parse, so
			// a value that is not a plain integer throws FormatException.
			string monsterId = _BattleModel.monster;
            monsterList.Clear();
            HeroCore hero = new HeroCore();
            hero.InitMonsterData(int.Parse(monsterId));
            monsterList.Add(hero);

            C2SBossPointChoose _C2SBossSendStart = new C2SBossPointChoose();

            _C2SBossSendStart.boss_id = Singleton<LaboratoryCore>.Instance.currentBossId;
            _C2SBossSendStart.point_id = Singleton<LaboratoryCore>.Instance.point_id;
            _C2SBossSendStart.sweepCnt = 0;//传入0表示使用单例进入战斗
            for (int i = 0; i < Singleton<SelectHeroCore>.Instance.DefenceHeroListId.Count; i++)
            {
                _C2SBossSendStart.sel_heros.Add (Singleton<SelectHeroCore>.Instance.DefenceHeroListId[i]);
            }
            Messenger<C2SBossPointChoose>.Invoke(ClientNetEvent.C2SBossPointChoose.ToString(), _C2SBossSendStart);
        }
        else 
        {
            Singleton<SystemTipsManager>.Instance.FloatTip("Please choose hero", Vector2.zero, Vector3.zero, true, 1.0f, true, 0, 100, string.Empty, DirType.Up);
        }
    }

    /// <summary>
    /// The quitID argument is sent as is_interrupt. The reply handler treats a returned value of -1
    /// as leaving during replay.
    /// </summary>
    public void SendEndBattle(bool isWin,int quitID=0)
    {
		C2SBossWarEnd C2SBossEnd = new C2SBossWarEnd();
        C2SBossEnd.boss_id = Singleton<LaboratoryCore>.Instance.currentBossId;
        C2SBossEnd.point_id = Singleton<LaboratoryCore>.Instance.point_id;
        C2SBossEnd.is_interrupt = quitID;
        
        
        // The listener is added before the request is sent, so the reply cannot arrive before
        // anyone is listening.
        Messenger<S2CBossWarEnd>.AddListener(BossMapChannel.Get(BossMapMsg.S2CBossWarEnd), OnS2CBossWarEndHandler);
		for(int i = 0; i<Singleton<SelectHeroCore>.Instance.DefenceHeroListId.Count;i++)
		{
			BossHero hero = new BossHero();
			hero.hero_id = Singleton<SelectHeroCore>.Instance.DefenceHeroListId[i];
			C2SBossEnd.bossHero.Add(hero);
		}
		_HeroDataList.Clear ();
		// Hp comes from the live battle heroes, so this has to run while those battle heroes can
		// still be found.
		_HeroDataList.AddRange (GetHeroDataList (playerlist));
		int deadHeroNum = 0;
		for (int i0 = 0; i0 < _HeroDataList.Count; i0++) {
			if(_HeroDataList[i0].Hp<=0)
				deadHeroNum++;
		}

		// Grade: 0 dead gives 3, 1 dead gives 2, and 2 or more dead gives 1. Example: five heroes
		// with two at hp 0 gives an advance of 1.
		int advance = 3;
		if (deadHeroNum == 0) {
			advance = 3;
		}else if(deadHeroNum == 1){
			advance = 2;
		}else {
			advance = 1;
		}

		C2SBossEnd.advance = advance;
        C2SBossEnd.result = isWin;
        Messenger<C2SBossWarEnd>.Invoke(ClientNetEvent.C2SBossWarEnd.ToString(), C2SBossEnd);
    }

    void OnS2CBossWarEndHandler(S2CBossWarEnd bossWarEnd)
    {
		// This path returns before any result panel is shown.
		if (bossWarEnd.is_interrupt == -1)
		{
			Singleton<GameStatus>.Instance.OnExit();
			return;//表示战报播放中退出
		}
        if (bossWarEnd.result)
		{
            // A win reads only the first war award entry, so the server must send at least one.
            BattleResultPanel.Instance.Show(BattleType.Laboratory, BattleResultType.Win, playerlist, battleAwardList(bossWarEnd.warAward[0]), Singleton<GameStatus>.Instance.OnExit);
		}
        else
		{
            BattleResultPanel.Instance.Show(BattleType.Laboratory, BattleResultType.Fail, playerlist, null, Singleton<GameStatus>.Instance.OnExit);
		}
        Messenger<S2CBossWarEnd>.RemoveListener(BossMapChannel.Get(BossMapMsg.S2CBossWarEnd), OnS2CBossWarEndHandler);
    }
    List<HeroData> GetHeroDataList(List<HeroCore> heroCoreList)
    {
        List<HeroData> _HeroDataList = new List<HeroData>();

        for (int i = 0; i < heroCoreList.Count; i++)
        {
            HeroData _HeroData = new HeroData();
            // A hero with no live battle counterpart gets hp 0, so SendEndBattle counts it as
            // dead.
            HeroCore _BattleHeroCore = Singleton<PlayerCore>.Instance.FindBattleHero(heroCoreList[i].mProtoId);
            _HeroData.HeroCore = heroCoreList[i];
            _HeroData.Hp = _BattleHeroCore == null ? 0 : _BattleHeroCore.attribute[AttributeType.Hp];
            _HeroDataList.Add(_HeroData);
        }
        
        return _HeroDataList;
    }
    /// <summary>
    /// Converts each award_id/award_cnt pair into an ItemStruct and keeps the server's order.
    /// </summary>
    List<ItemStruct> battleAwardList(game.module.boss.WarAward warAward) {
        List<ItemStruct> awardList = new List<ItemStruct>();
        for (int i = 0; i < warAward.awardInfo.Count; i++) {
            awardList.Add(new ItemStruct (warAward.awardInfo[i].award_id, warAward.awardInfo[i].award_cnt));
        }
        return awardList;
    }
}
