/*
 * Runs a single-encounter battle set in TSkillScene. It loads no scene and skips the base OnEnter.
 * On entry it opens the battle and tips panels, subscribes to the next-event, remove-avatar and
 * fail messages, builds the encounter and starts music. A win or a loss binds the matching update
 * and then calls GameStatus.OnExit, with no server report.
 */
using UnityEngine;
using ProtoBuf;

public class TSkillStatus : BattleBaseStatus
{
    #region 覆写接口 关卡战斗比较复杂，游戏总状态没有用，只是作为战斗的辅助状态存在
    public TSkillStatus()
        : base()
    {
        base.Init();
    }

    /// <summary>
    /// Left empty, so no scene is loaded here and the base wait step does not run.
    /// </summary>
    public override void OnWait()
    { }

    public override void OnEnter()
    {
        UIManager.mInstance.Open(HudType.BattlePanel, HudType.TipsPanel);

        Messenger.AddListener(StageChannel.Get(StageMsg.next_event), OnNextEvent);
        Messenger<RemoveAvatarMsg>.AddListener(StageChannel.Get(StageMsg.remove_avatar), RemovePlayer);
        // A fail message goes straight to OnFightFali, the same path as a loss found in the fight
        // itself.
        Messenger.AddListener(StageChannel.Get(StageMsg.fail), OnFightFali);

        OnEnterStage();

        SoundManager.Instance.PlayMusic(10002);
    }

    public override void OnExit()
    {
        base.OnExit();
    }

    public override void OnEnterStage()
    {
        base.OnEnterStage();
        EnterInit();

        wayInfo = Singleton<BattleCore>.Instance.GetWay();

        // There is always exactly one battle, so the message reports 1 of 1.
        MaxBattle = 1;
        currentId = 1;

        Messenger<WayInfoMsg>.Invoke(StageChannel.Get(StageMsg.set_way_info), new WayInfoMsg { MaxBattle = MaxBattle, CurrentId = currentId });
        PrePoint = wayInfo.NextPoint();

        LoadPlayer();
    }

    public override void EnterInit()
    {
        SingletonUnity<TSkillScene>.Instance.Init();
    }
    public override void LoadPlayer()
    {
        PlayerTeam.Init(PrePoint, Singleton<BattleCore>.Instance.GetPlayer(PrePoint, PlayerTeam));
    }

    public override void LoadMonster()
    {
        EnemyTeam.Init(PrePoint, Singleton<BattleCore>.Instance.GetMonster(PrePoint, EnemyTeam));
    }

    public override void OnFightWin()
    {
        base.OnFightWin();

        this.BindUpdate(FightWinUpdate);
        // The game state exits right after the win update is bound.
        Singleton<GameStatus>.Instance.OnExit();
    }

    public override void OnFightFali()
    {
        base.OnFightFali();

        this.BindUpdate(FightFaliUpdate);

        Singleton<GameStatus>.Instance.OnExit();
    }

    #endregion 
}
