/*
 * Runs the battle-scene UI. It finds the start, battle, result and pause panels under a fixed UI
 * Root path and switches them as a battle starts, pauses, resumes, is won or is lost. It also
 * spawns floating numbers and new-player guide overlays under that root. Ending a battle first
 * runs OnClickButtonEnd, which records surviving side-0 heroes into
 * LongExistManager.endHeroInfoMap and destroys them, then sendEndBattle, which picks a request
 * type by scene id and reads that map. Boss and arena replies come back through Messenger
 * listeners that show BattleResultPanel and then remove themselves. The guide methods share
 * battleGuideGo and pause play through Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OrcUiManager : SingletonUnity<OrcUiManager>
{
    /// <summary>
    /// init fills these panel references from fixed paths, so every method that switches panels
    /// needs init to have run first.
    /// </summary>
    private GameObject startBtn;
    private GameObject PanelBattle;
    private GameObject PanelWinLoose;
    private GameObject PanelPause;
    public Camera uiCamera;

    /// <summary>
    /// uiWin and uiLoose set this just before passing it to sendEndBattle, whose own isWin
    /// parameter hides this field inside that method.
    /// </summary>
    private bool isWin = false;///***是否赢了**/

    /// <summary>
    /// GameObject.Find returns only active objects, so the panels must be active when this runs.
    /// The result panel's confirm button is wired to OnClickButtonEnd. All four panels are then
    /// hidden and the start panel is shown again, which leaves it as the only visible panel.
    /// </summary>
    public void init()
    {
        startBtn = GameObject.Find("DonotDestroyOrc/UI Root/StartPanel");
        PanelBattle = GameObject.Find("DonotDestroyOrc/UI Root/PanelBattle");
        PanelWinLoose = GameObject.Find("DonotDestroyOrc/UI Root/PanelWinLoose");
        PanelPause = GameObject.Find("DonotDestroyOrc/UI Root/PanelPause");

        UIEventListener listener = UIEventListener.Get(PanelWinLoose.transform.Find("confirmBtn").gameObject);
        listener.onClick += OnClickButtonEnd;

        startBtn.SetActive(false);
        PanelBattle.SetActive(false);
        PanelWinLoose.SetActive(false);
        PanelPause.SetActive(false);
        startBtn.SetActive(true);
    }

    public GameObject getPanelBattle()
    {
        return PanelBattle;
    }

    /// <summary>
    /// Sets normal game speed again, since guide overlays set Time.timeScale to 0. Gives display
    /// back to UIManager's camera and hides this manager's camera, and turns sound back on while
    /// muting the main camera's AudioListener. The button argument isn't read, so uiLoose and uiWin
    /// call this with null.
    /// </summary>
    public void OnClickButtonEnd(GameObject button)
    {
        Time.timeScale = 1;

        UIManager.mInstance.uiCamera.gameObject.SetActive(true);
        UIManager.mInstance.CloseAll();
        SingletonUnity<OrcUiManager>.Instance.uiCamera.gameObject.SetActive(false);

        SoundManager.Instance.OpenSound();
        SoundManager.Instance.gameObject.SetActive(true);

        AudioListener listener = Camera.main.GetComponent<AudioListener>();
        listener.enabled = false;

        //记录战斗死亡英雄信息
        SingletonUnity<LongExistManager>.Instance.endHeroInfoMap.Clear();
        // endHeroInfoMap is cleared above and refilled only from side 0 of livingObjs. Heroes no
        // longer in that set get no entry, and later readers treat a missing entry as zero hp and
        // zero energy.
        HashSet<GameObject> leftPlayer = SingletonUnity<OrcBattleManager>.Instance.livingObjs.Get(0);
        if (leftPlayer != null)
        {
            foreach (GameObject obj in leftPlayer)
            {
                // Null entries are skipped. Objects without a VoStatusControll are still destroyed
                // below but leave no record.
                if (obj == null)
                    continue;
                VoStatusControll voStatustemp = obj.GetComponent<VoStatusControll>();
                if (voStatustemp != null)
                {
                    // Negative hp is clamped to 0, so a hero at -35 hp is recorded as 0.
                    int endHp = voStatustemp.myHp < 0 ? 0 : voStatustemp.myHp;
                    // The key is heroModel.id, the same id the tower request and getPlayerList
                    // later look up.
                    SingletonUnity<LongExistManager>.Instance.endHeroInfoMap.Add(voStatustemp.heroModel.id, new HeroTowerEndBean(endHp, voStatustemp.getMaxHp(), voStatustemp.mySp));
                }

                // The object is destroyed after its stats are copied, so any stats needed from it
                // must be read before this line.
                Destroy(obj);
            }
        }
    }

    /**新手教程**/
    public void battleNewGuide()
    {
        // Shows the battle panel the same way battle() does, then asks PanelBattleScript to set up
        // the tutorial form of its UI.
        startBtn.SetActive(false);
        PanelBattle.SetActive(true);
        PanelWinLoose.SetActive(false);
        PanelBattle.GetComponent<PanelBattleScript>().uiNewGuide();
    }

    /**我方出发*/
    public void battle()
    {
        startBtn.SetActive(false);
        PanelBattle.SetActive(true);
        PanelWinLoose.SetActive(false);
    }

    /**战斗输了**/
    public void uiLoose()
    {

        // A loss is always reported with a count of 3. OnClickButtonEnd must run before
        // sendEndBattle here and in uiWin, because the tower branch reads the endHeroInfoMap that
        // OnClickButtonEnd fills.
        isWin = false;

        startBtn.SetActive(false);
        PanelBattle.SetActive(false);
        // iTween.Stop() with no arguments halts every running iTween animation before the
        // end-of-battle cleanup.
        iTween.Stop();
        OnClickButtonEnd(null);
        sendEndBattle(3, isWin);

    }

    /**战斗暂停**/
    public void uiPause()
    {
        // Shows only the pause panel. uiResume puts back just the battle panel and hides the pause
        // panel. Time.timeScale isn't changed by either method.
        startBtn.SetActive(false);
        PanelBattle.SetActive(false);
        PanelWinLoose.SetActive(false);

        PanelPause.SetActive(true);
    }

    /**战斗恢复**/
    public void uiResume()
    {
        PanelBattle.SetActive(true);
        PanelPause.SetActive(false);
    }



    /**战斗赢了**/

    public void uiWin()
    {

        // Same end sequence as uiLoose, except that the count sent depends on how many of our side
        // died.
        isWin = true;
        startBtn.SetActive(false);
        PanelBattle.SetActive(false);
        iTween.Stop();
        OnClickButtonEnd(null);

        // With 0 deaths the count is 3, with 1 it is 2, and with 2 or more it is 1. For example,
        // myDeadCount 4 takes the >= 2 branch and sends 1.
        int deathCount = OrcBattleManager.Instance.myDeadCount;

        int startCount = 3;
        if (deathCount == 1)
        {
            startCount = 2;
        }
        else if (deathCount >= 2)
        {
            startCount = 1;
        }

        sendEndBattle(startCount, isWin);
    }

    /**向后台发送战斗结束**/
    public void sendEndBattle(int startCount, bool isWin, int is_interrupt = 0)
    {

        // Chooses the request by LongExistManager's scene id. Ids 101, 103, 104 and 105 each build
        // their own protocol message, and any other id is forwarded to WorldCore.SendEndBattle
        // with all three arguments. startCount is used only by the 101 branch and the WorldCore
        // call. is_interrupt is sent by the 101, 104 and 105 branches and by WorldCore.
        if (SingletonUnity<LongExistManager>.Instance.getSceneId() == 101)
        {
            game.module.boss.C2SBossWarEnd pro = new game.module.boss.C2SBossWarEnd();
            pro.boss_id = Singleton<LaboratoryCore>.Instance.currentBossId;
            pro.point_id = Singleton<LaboratoryCore>.Instance.point_id;
            pro.is_interrupt = is_interrupt;

            // The reply listener is registered before the request is sent. OnS2CBossWarEndHandler
            // removes it after showing a win or a loss.
            Messenger<game.module.boss.S2CBossWarEnd>.AddListener(BossMapChannel.Get(BossMapMsg.S2CBossWarEnd), OnS2CBossWarEndHandler);

            // Every id in SelectHeroCore.DefenceHeroListId goes into bossHero, in list order.
            for (int i = 0; i < Singleton<SelectHeroCore>.Instance.DefenceHeroListId.Count; i++)
            {
                game.module.boss.BossHero h = new game.module.boss.BossHero();
                h.hero_id = Singleton<SelectHeroCore>.Instance.DefenceHeroListId[i];
                pro.bossHero.Add(h);
            }
            pro.advance = startCount;
            pro.result = isWin;

            Messenger<game.module.boss.C2SBossWarEnd>.Invoke(ClientNetEvent.C2SBossWarEnd.ToString(), pro);
        }
        else if (SingletonUnity<LongExistManager>.Instance.getSceneId() == 103)
        {//来袭boss的发送
            game.module.battle.C2SEndEnemyInvade pro = new game.module.battle.C2SEndEnemyInvade();
            pro.is_win = isWin;
            Messenger<game.module.battle.C2SEndEnemyInvade>.Invoke(ClientNetEvent.C2SEndEnemyInvade.ToString(), pro);

            // Besides sending the result, this branch also reports guide 106 as finished, whether
            // the battle was won or lost.
            Singleton<ModuleGuideManager>.Instance.sendFinishNoviceGuide(106);
        }
        else if (SingletonUnity<LongExistManager>.Instance.getSceneId() == 104)
        {

            game.module.battle.C2SArenaEndBattle pro = new game.module.battle.C2SArenaEndBattle();
            pro.is_win = isWin;
            pro.bean_attack = SingletonUnity<LongExistManager>.Instance.t1;
            pro.is_interrupt = is_interrupt;
            pro.c2sc.AddRange(SingletonUnity<LongExistManager>.Instance.t2);
            Messenger<game.module.battle.C2SArenaEndBattle>.Invoke(ClientNetEvent.C2SArenaEndBattle.ToString(), pro);

            // ArenaEndBattleHandler removes this listener after showing the result, so each arena
            // battle registers it again.
            Messenger<game.module.battle.S2CArenaEndBattle>.AddListener(ArenaChannel.Get(ArenaMsg.EndBattle), ArenaEndBattleHandler);

        }
        else if (SingletonUnity<LongExistManager>.Instance.getSceneId() == 105)
        {
            game.module.battle.C2SEndBattleTower pro = new game.module.battle.C2SEndBattleTower();
            pro.is_win = isWin;
            pro.bean_attack = SingletonUnity<LongExistManager>.Instance.t1;
            pro.c2sc.AddRange(SingletonUnity<LongExistManager>.Instance.t2);

            // On a win, each hero id from getHeroIds is sent with its remaining hp in thousandths
            // of max hp and its energy, both taken from endHeroInfoMap.
            if (isWin)
            {
                Singleton<TowerMapCore>.Instance._BattleResultType = BattleResultType.Win;
                //选择战斗的防守英雄
                List<int> playIdlist = SingletonUnity<LongExistManager>.Instance.getHeroIds();

                for (int i = 0; i < playIdlist.Count; i++)
                {
                    int hid = playIdlist[i];
                    game.module.battle.IOHeroCost cost = new game.module.battle.IOHeroCost();
                    cost.hero_tpl_id = hid;
                    if (SingletonUnity<LongExistManager>.Instance.endHeroInfoMap.ContainsKey(hid))
                    {
                        HeroTowerEndBean hteb = SingletonUnity<LongExistManager>.Instance.endHeroInfoMap[hid];
                        // This is integer per-mille: 450 hp of a 1200 max gives 450*1000/1200 =
                        // 375. Multiplying before dividing keeps the precision until the single
                        // final division.
                        cost.left_hp = hteb.hp * 1000 / hteb.maxHp;
                        cost.left_energy = hteb.sp;
                    }
                    else
                    {
                        // A hero with no record, meaning it was not among the living side-0
                        // objects when OnClickButtonEnd ran, is sent with 0 hp and 0 energy.
                        cost.left_hp = 0;
                        cost.left_energy = 0;
                    }
                    pro.hero_cost.Add(cost);
                }
            }
            else
            {
                // On a loss, each EnemyList entry is matched against the still-living side-1
                // objects to report how much hp and energy it has left.
                Singleton<TowerMapCore>.Instance._BattleResultType = BattleResultType.Fail;
                //遍历记录敌方英雄死亡信息
                List<HeroCore> enemylist = SingletonUnity<LongExistManager>.Instance.EnemyList;
                HashSet<GameObject> leftPlayer = SingletonUnity<OrcBattleManager>.Instance.livingObjs.Get(1);
                for (int i = 0; i < enemylist.Count; i++)
                {

                    HeroCore hc = enemylist[i];
                    game.module.battle.IOHeroCost cost = new game.module.battle.IOHeroCost();
                    //人物类型
                    int hid = hc.monsterModel.id;
                    int protoId = hc.mProtoId;
                    bool isMonster = false;
                    // A positive monsterModel.id marks a monster, which is matched by
                    // monsterModel.id. Any other entry is matched by heroModel.id against
                    // mProtoId, and mProtoId is sent as its template id.
                    if (hid > 0)
                    {
                        cost.hero_tpl_id = hid;
                        isMonster = true;
                    }
                    else
                    {
                        cost.hero_tpl_id = hc.mProtoId;
                        protoId = hc.mProtoId;
                    }

                    bool isAlive = false;
                    VoStatusControll vosc = null;
                    foreach (GameObject obj in leftPlayer)
                    {
                        // Null objects and those whose voState is LiveStateDie are skipped, so a
                        // dead enemy still in the set counts as not alive.
                        if (obj == null || obj.GetComponent<VoStatusControll>().voState is LiveStateDie)
                            continue;
                        if (isMonster)
                        {//根据UID判断
                            if (obj.GetComponent<VoStatusControll>().monsterModel.id == hid)
                            {
                                isAlive = true;
                                vosc = obj.GetComponent<VoStatusControll>();
                                // The first match is used, and any later object with the same id
                                // is ignored.
                                break;
                            }
                        }
                        else
                        {
                            if (obj.GetComponent<VoStatusControll>().heroModel.id == protoId)
                            {
                                isAlive = true;
                                vosc = obj.GetComponent<VoStatusControll>();
                                break;
                            }
                        }

                    }
                    if (isAlive)
                    {
                        // Uses the same per-mille scale as the win branch, so 300 of 800 hp gives
                        // 375. Enemies with no match are sent with 0 hp and 0 energy.
                        cost.left_hp = vosc.myHp * 1000 / vosc.getMaxHp();
                        cost.left_energy = vosc.mySp;
                    }
                    else
                    {
                        cost.left_hp = 0;
                        cost.left_energy = 0;
                    }

                    pro.enemy_cost.Add(cost);
                }
            }
            pro.is_interrupt = is_interrupt;

            Messenger<game.module.battle.C2SEndBattleTower>.Invoke(ClientNetEvent.C2SEndBattleTower.ToString(), pro);
        }
        else
        {
            Singleton<WorldCore>.Instance.SendEndBattle(startCount, isWin, is_interrupt);
        }
    }

    #region 竞技场请求结束返回
    /// <summary>
    /// Turns the reply's is_win into a result type. Then shows the arena result panel with the
    /// player list, the rewards, and go2Lobby as the close action.
    /// </summary>
    private void ArenaEndBattleHandler(game.module.battle.S2CArenaEndBattle _arenaEndBattleMsg)
    {
        BattleResultType brt = (_arenaEndBattleMsg.is_win ? BattleResultType.Win : BattleResultType.Fail);

        BattleResultPanel.Instance.Show(BattleType.Arena, brt, getPlayerList(), BattleRewardList, go2Lobby);

        Messenger<game.module.battle.S2CArenaEndBattle>.RemoveListener(ArenaChannel.Get(ArenaMsg.EndBattle), ArenaEndBattleHandler);
    }

    /// <summary>
    /// Rebuilt on every read from the reply stored in ArenaCore, not from the message passed to the
    /// handler. Each item becomes an ItemStruct of template id and count, with the count cast to
    /// int.
    /// </summary>
    private List<ItemStruct> BattleRewardList
    {
        get
        {
            List<game.module.question.ProtoItemInfoRaw> itemList = Singleton<ArenaCore>.Instance.s2cArenaEndBattle.reward_items;

            List<ItemStruct> rewardList = new List<ItemStruct>();
            rewardList.Clear();

            for (int i = 0; i < itemList.Count; i++)
            {
                rewardList.Add(new ItemStruct(itemList[i].template_id, (int)itemList[i].count));
            }
            return rewardList;
        }
    }

    #endregion

    #region Boss战请求结束
    private void OnS2CBossWarEndHandler(game.module.boss.S2CBossWarEnd bossWarEnd)
    {
        // An is_interrupt of -1 in the reply skips the result panel and goes straight to the
        // lobby.
        if (bossWarEnd.is_interrupt == -1)
        {
            go2Lobby();
            return;
        }
        if (bossWarEnd.result)
        {
            // A win shows only the first entry of warAward. A loss shows no rewards.
            BattleResultPanel.Instance.Show(BattleType.Laboratory, BattleResultType.Win, getPlayerList(), battleAwardList(bossWarEnd.warAward[0]), go2Lobby);
        }

        else
        {
            BattleResultPanel.Instance.Show(BattleType.Laboratory, BattleResultType.Fail, getPlayerList(), null, go2Lobby);
        }
        Messenger<game.module.boss.S2CBossWarEnd>.RemoveListener(BossMapChannel.Get(BossMapMsg.S2CBossWarEnd), OnS2CBossWarEndHandler);
    }
    #endregion

    /// <summary>
    /// Returns a clone of each defence hero for the result panel. It also adds a new HeroCore per
    /// id to PlayerCore.heroDic, whose Hp and Energy hold that hero's values at the end of the
    /// battle.
    /// </summary>
    private List<HeroCore> getPlayerList()
    {
        List<HeroCore> playerList = new List<HeroCore>();

        for (int i = 0; i < Singleton<SelectHeroCore>.Instance.DefenceHeroListId.Count; i++)
        {
            int _id = Singleton<SelectHeroCore>.Instance.DefenceHeroListId[i];

            HeroCore hero = Singleton<PlayerCore>.Instance.CloneHero(_id);

            hero.mProtoId = _id;
            playerList.Add(hero);
            HeroCore endHero = new HeroCore();
            int endHp = 0;
            int endSp = 0;
            if (SingletonUnity<LongExistManager>.Instance.endHeroInfoMap.ContainsKey(_id))
            {
                // End hp goes through the same per-mille value the tower request uses and back to
                // an absolute value against the clone's HpMax. For example, 375 per-mille with an
                // HpMax of 2000 gives 750. Heroes missing from the map end with 0 hp and 0 energy.
                endHp = SingletonUnity<LongExistManager>.Instance.endHeroInfoMap[_id].hp * 1000 / SingletonUnity<LongExistManager>.Instance.endHeroInfoMap[_id].maxHp;
                endSp = SingletonUnity<LongExistManager>.Instance.endHeroInfoMap[_id].sp;
            }
            endHero.attribute[AttributeType.Hp] = (float)endHp * hero.attribute[AttributeType.HpMax] / 1000.0f;
            endHero.attribute[AttributeType.Energy] = endSp;

            endHero.mProtoId = _id;
            Singleton<PlayerCore>.Instance.heroDic.Add(_id, endHero);
        }
        return playerList;
    }

    /// <summary>
    /// Switches GameStatus to the lobby and then asks Unity to unload assets that nothing
    /// references any more.
    /// </summary>
    public void go2Lobby()
    {
        Singleton<GameStatus>.Instance.Go(PartType.Lobby);
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Maps each award entry, in order, to an ItemStruct of award id and count.
    /// </summary>
    private List<ItemStruct> battleAwardList(game.module.boss.WarAward warAward)
    {
        List<ItemStruct> warAwardList = new List<ItemStruct>();

        for (int i = 0; i < warAward.awardInfo.Count; i++)
        {
            warAwardList.Add(new ItemStruct(warAward.awardInfo[i].award_id, warAward.awardInfo[i].award_cnt));
        }
        return warAwardList;
    }

    /// <summary>
    /// The path lookup, not the cached field, decides whether anything spawns. GameObject.Find
    /// skips inactive objects, so no number appears while the battle panel is hidden, as it is
    /// during pause or after the battle.
    /// </summary>
    public void showUiNumber(int _number, Vector3 _position, bool isAdd = false)
    {
        if (GameObject.Find("DonotDestroyOrc/UI Root/PanelBattle") == null)
        {
            return;
        }
        GameObject number = null;
        string AddString = string.Empty;
        if (isAdd)
        {
            // Heals load the hpAddTxt prefab with a '+' prefix, and damage loads hpReduceTxt with
            // a '-' prefix, so 120 damage shows as '-120'.
            number = Instantiate(Resources.Load("orc/ui/hpAddTxt"), Vector3.zero, Quaternion.identity) as GameObject;
            AddString = "+" + _number;
        }
        else
        {
            number = Instantiate(Resources.Load("orc/ui/hpReduceTxt"), Vector3.zero, Quaternion.identity) as GameObject;
            AddString = "-" + _number;
        }
        number.transform.parent = GameObject.Find("DonotDestroyOrc/UI Root/PanelBattle").transform;
        //设置位置
        Vector3 UiPosition = UiTools.WorldPositionTo2DCameraPosition(uiCamera, _position + Vector3.up * 2.4f);
        // The target point is raised 2.4 units and converted through uiCamera, then set as the
        // world position. The localPosition read below is therefore relative to PanelBattle.
        number.transform.position = UiPosition;
        //设置size
        number.transform.localScale = Vector3.zero;
        //设置text

        number.GetComponent<UILabel>().text = AddString;
        number.SetActive(true);
        //判断tween移动距离
        TweenPosition tp = number.GetComponent<TweenPosition>();
        // The prefab's TweenPosition from and to values act as offsets. They are shifted by the
        // spawn point's local position so the animation plays where the number appears.
        tp.from += number.transform.localPosition;
        tp.to += number.transform.localPosition;

        if (!isAdd)
        {
            // Damage numbers also shift the tween's end point sideways by a random amount between
            // -70 and 70, so successive hits end at different x positions.
            var ti = UnityEngine.Random.Range(-70f, 70f);
            tp.to += new Vector3(ti, 0, 0);
        }
    }

    public void showBattleTipFont(int rate, Vector3 _position)
    {
       

        if (GameObject.Find("DonotDestroyOrc/UI Root/PanelBattle") == null)
        {
            return;
        }
        string rateText = string.Empty;
        // Uses the same spawn steps as showUiNumber, but 1.8 units above the target. The text is
        // the localized ui_030 string followed by ' X ' and the rate, so a rate of 3 ends in ' X
        // 3'.
        GameObject number = Instantiate(Resources.Load("orc/ui/BattleTipFont"), Vector3.zero, Quaternion.identity) as GameObject;
        number.transform.parent = GameObject.Find("DonotDestroyOrc/UI Root/PanelBattle").transform;
        //设置位置
        Vector3 UiPosition = UiTools.WorldPositionTo2DCameraPosition(uiCamera, _position + Vector3.up * 1.8f);
        number.transform.position = UiPosition;
        //设置size
        number.transform.localScale = Vector3.zero;
        //设置text
        number.GetComponent<UILabel>().text = Locallanguage.Get("ui_030") + " X " + rate;
        number.SetActive(true);
        //判断tween移动距离
        TweenPosition tp = number.GetComponent<TweenPosition>();
        tp.from += number.transform.localPosition;
        tp.to += number.transform.localPosition;
    }

    public void showUiCrit(int _number, Vector3 _position, bool isAdd = false)
    {
        if (GameObject.Find("DonotDestroyOrc/UI Root/PanelBattle") == null)
        {
            return;
        }
        GameObject number = null;
        string AddString = string.Empty;
            // Always uses the crit prefab and a '+' prefix, whatever isAdd holds.
            number = Instantiate(Resources.Load("orc/ui/hpCritTxt"), Vector3.zero, Quaternion.identity) as GameObject;
            AddString = "+" + _number;
        
        number.transform.parent = GameObject.Find("DonotDestroyOrc/UI Root/PanelBattle").transform;
        //设置位置
        Vector3 UiPosition = UiTools.WorldPositionTo2DCameraPosition(uiCamera, _position + Vector3.up * 2.4f);
        number.transform.position = UiPosition;
        //设置size
        number.transform.localScale = Vector3.zero;
        //设置text

        number.GetComponent<UILabel>().text = AddString;
        number.SetActive(true);
        //判断tween移动距离
        TweenPosition tp = number.GetComponent<TweenPosition>();
        tp.from += number.transform.localPosition;
        tp.to += number.transform.localPosition;
    }

    /// <summary>
    /// Spawns at full scale, 2.1 units above the hero, with no tween adjustment, and writes the
    /// count into the child named Label.
    /// </summary>
    public void showUiGold(int addCoinCount, Vector3 heroPosition)
    {
        if (GameObject.Find("DonotDestroyOrc/UI Root/PanelBattle") == null)
        {
            return;
        }
        GameObject number = Instantiate(Resources.Load("orc/ui/addGold"), Vector3.zero, Quaternion.identity) as GameObject;
        number.transform.parent = GameObject.Find("DonotDestroyOrc/UI Root/PanelBattle").transform;
        //设置位置
        Vector3 UiPosition = UiTools.WorldPositionTo2DCameraPosition(uiCamera, heroPosition + Vector3.up * 2.1f);
        number.transform.position = UiPosition;
        //设置size
        number.transform.localScale = Vector3.one;
        //设置text
        number.transform.Find("Label").gameObject.GetComponent<UILabel>().text = "+" + addCoinCount;
    }

    /// <summary>
    /// Same steps as showUiGold, using the addEnergy prefab.
    /// </summary>
    public void showUiEnergy(int addEnergyCount, Vector3 heroPosition)
    {
        if (GameObject.Find("DonotDestroyOrc/UI Root/PanelBattle") == null)
        {
            return;
        }
        GameObject number = Instantiate(Resources.Load("orc/ui/addEnergy"), Vector3.zero, Quaternion.identity) as GameObject;
        number.transform.parent = GameObject.Find("DonotDestroyOrc/UI Root/PanelBattle").transform;
        //设置位置
        Vector3 UiPosition = UiTools.WorldPositionTo2DCameraPosition(uiCamera, heroPosition + Vector3.up * 2.1f);
        number.transform.position = UiPosition;
        //设置size
        number.transform.localScale = Vector3.one;
        //设置text
        number.transform.Find("Label").gameObject.GetComponent<UILabel>().text = "+" + addEnergyCount;
    }
    /// <summary>
    /// Holds only the most recently opened guide overlay. Opening another replaces the reference,
    /// and the finish, callback and remove methods destroy whatever it holds at that moment.
    /// </summary>
    private GameObject battleGuideGo;
    /// <summary>
    /// Centers a guide overlay on the UI root, freezes game time with timeScale 0 and puts the
    /// battle manager in GUIDE_STOP. finishBattleGuide sets the time scale back to 1.
    /// </summary>
    public void openClickGuide()
    {
        GameObject uiPanel = GameObject.Find("DonotDestroyOrc/UI Root");
        battleGuideGo = Instantiate(Resources.Load("UI/BattleScene/newGuidePrefab")) as GameObject;
        battleGuideGo.transform.parent = uiPanel.transform;
        battleGuideGo.transform.localPosition = new Vector3(0, 0, 0);
        battleGuideGo.transform.localScale = Vector3.one;
        Time.timeScale = 0;
        battleGuideGo.GetComponent<OrcGuideWidget>().initUi(Locallanguage.Get("battle_guide_01"), true, false, Vector3.zero);
        SingletonUnity<OrcBattleManager>.Instance.battleStatus = BattleStatus.GUIDE_STOP;
    }
    /// <summary>
    /// Like openClickGuide, but placed lower and given clickMoveCallback to resume from.
    /// battleStatus is not changed here.
    /// </summary>
    public void openClickMoveGuide()
    {
        GameObject uiPanel = GameObject.Find("DonotDestroyOrc/UI Root");
        battleGuideGo = Instantiate(Resources.Load("UI/BattleScene/newGuidePrefab")) as GameObject;
        battleGuideGo.transform.parent = uiPanel.transform;
        battleGuideGo.transform.localPosition = new Vector3(0, -262.85f, 0);
        battleGuideGo.transform.localScale = Vector3.one;
        Time.timeScale = 0;
        battleGuideGo.GetComponent<OrcGuideWidget>().initUi(Locallanguage.Get("battle_guide_08"), true, false, Vector3.zero, clickMoveCallback);
    }
    /// <summary>
    /// Resumes play and removes the overlay. Time.timeScale must be 1 before the coroutine starts,
    /// because WaitForSeconds counts scaled time and would never finish at 0.
    /// </summary>
    public void clickMoveCallback()
    {
        SingletonUnity<OrcBattleManager>.Instance.battleStatus = BattleStatus.PROGRESS;
        Time.timeScale = 1;
        if (battleGuideGo != null)
            Destroy(battleGuideGo);

        OrcGamePlay playing = SingletonUnity<OrcBattleManager>.Instance.GamePlay;

        //第一次新手引导完上阵英雄
        if (playing is NewGuideGamePlay)
        {
            // The name prompt is scheduled only at guide step 6, and only while
            // NetData.mPlayerData is null.
            int guidteStep = (playing as NewGuideGamePlay).getGuideStep();
            //只有引导第一阶段完成后，才弹出上阵提示
            if (guidteStep == 6 && NetData.mPlayerData == null)
            {
                StartCoroutine(showInputNameModule(1.0f));
            }
        }
    }
    /// <summary>
    /// After the delay, counted in game seconds, shows the name input module and freezes time
    /// again.
    /// </summary>
    IEnumerator showInputNameModule(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        SingletonUnity<PanelBattleScript>.Instance.module_inputName.SetActive(true);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Unlike the other guides, this one doesn't pause time or change battleStatus. It returns the
    /// overlay so the caller can fill it in.
    /// </summary>
    public GameObject openChatGuide()
    {
        GameObject uiPanel = GameObject.Find("DonotDestroyOrc/UI Root");
        battleGuideGo = Instantiate(Resources.Load("UI/BattleScene/guideChatPrefab")) as GameObject;
        battleGuideGo.transform.parent = uiPanel.transform;
        battleGuideGo.transform.localPosition = new Vector3(0, 0, 0);
        battleGuideGo.transform.localScale = Vector3.one;
        return battleGuideGo;
    }

    /// <summary>
    /// Unpauses, removes the current overlay and advances guideStep by one, leaving battleStatus as
    /// it was. finishClickAttackGuide does exactly the same.
    /// </summary>
    public void finishBattleGuide()
    {
        Time.timeScale = 1;
        if (battleGuideGo != null)
            Destroy(battleGuideGo);
        SingletonUnity<OrcBattleManager>.Instance.guideStep++;
    }
    /// <summary>
    /// Takes a world position, raises it 2 units and converts it through uiCamera so the widget can
    /// point at the target. Then pauses and sets NEWGUIDE_STOP.
    /// </summary>
    public void openClickAttackGuide2(Vector3 targetGoPosition)
    {
        
        GameObject uiPanel = GameObject.Find("DonotDestroyOrc/UI Root");
        battleGuideGo = Instantiate(Resources.Load("UI/BattleScene/newGuidePrefab")) as GameObject;
        battleGuideGo.transform.parent = uiPanel.transform;
        battleGuideGo.transform.localPosition = new Vector3(-340f, -67f, 0);
        battleGuideGo.transform.localScale = Vector3.one;
        Time.timeScale = 0;
        //怪物真实位置转为2d位置
        Vector3 monsterPosition = UiTools.WorldPositionTo2DCameraPosition(uiCamera, targetGoPosition + Vector3.up * 2.0f);
        battleGuideGo.GetComponent<OrcGuideWidget>().initUi(Locallanguage.Get("battle_guide_09"), false, true, monsterPosition);
        SingletonUnity<OrcBattleManager>.Instance.battleStatus = BattleStatus.NEWGUIDE_STOP;
    }
    /// <summary>
    /// Same as openClickAttackGuide2, except the position is already in UI space and goes to
    /// initUi2D unchanged.
    /// </summary>
    public void openClickAttackGuide3(Vector3 twoDPosition)
    {
        
        GameObject uiPanel = GameObject.Find("DonotDestroyOrc/UI Root");
        battleGuideGo = Instantiate(Resources.Load("UI/BattleScene/newGuidePrefab")) as GameObject;
        battleGuideGo.transform.parent = uiPanel.transform;
        battleGuideGo.transform.localPosition = new Vector3(-340f, -67f, 0);
        battleGuideGo.transform.localScale = Vector3.one;
        Time.timeScale = 0;
        battleGuideGo.GetComponent<OrcGuideWidget>().initUi2D(Locallanguage.Get("battle_guide_16"), false, true, twoDPosition);
        SingletonUnity<OrcBattleManager>.Instance.battleStatus = BattleStatus.NEWGUIDE_STOP;
    }
    public void finishClickAttackGuide()
    {
        Time.timeScale = 1;
        if (battleGuideGo != null)
            Destroy(battleGuideGo);
        SingletonUnity<OrcBattleManager>.Instance.guideStep++;
    }

    /// <summary>
    /// Acts only in the new-player battle and only while _daStartTime is below 0.8. It drops the
    /// overlay and sets PROGRESS_GUIDE, but leaves Time.timeScale as it is.
    /// </summary>
    public void removeGuide()
    {
        if (OrcBattleManager.Instance._daStartTime < 0.8f && SingletonUnity<OrcBattleManager>.Instance.isNewGuide())
        {
            if (battleGuideGo != null)
                Destroy(battleGuideGo);
            SingletonUnity<OrcBattleManager>.Instance.battleStatus = BattleStatus.PROGRESS_GUIDE;
        }
    }
}
