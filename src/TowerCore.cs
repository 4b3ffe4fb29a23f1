/*
 * Prepares a sky-tower battle. It hands the current floor's enemies and the player's lineup from
 * TowerMapCore to BattleCore, looks up the floor's table row, starts music and preloads battle
 * resources.
 */
using game.module.battle;
using UnityEngine;

public class TowerCore : Singleton<TowerCore>
{
    public TowerModel CurrentStageModel;

    public TowerCore()
    {
        Debug.Log("Init Stage core");
    }

    public void Init()
    {
        Singleton<BattleCore>.Instance.SetMonster(Singleton<TowerMapCore>.Instance.CurTowerEnemyList);
        Singleton<BattleCore>.Instance.SetPlayer(Singleton<TowerMapCore>.Instance.PlayerList);
        Singleton<BattleCore>.Instance.currentNumber = 0;
        // The server's floor is the number of floors already cleared, so the fight is on floor +
        // 1. For example, floor 3 looks up row 4. ReceiveS2COpenTower must already have stored
        // s2cOpenTower.
        CurrentStageModel = CTable<int, TowerModel, TowerList>.Find(Singleton<TowerMapCore>.Instance.s2cOpenTower.floor + 1);
        SoundManager.Instance.PlayMusic(203);
        // Both lists are preloaded so that enemy and player hero resources are ready before the
        // battle scene uses them.
        Singleton<ResBuffLoader>.Instance.LoadBattleHeroCore(Singleton<TowerMapCore>.Instance.CurTowerEnemyList);
        Singleton<ResBuffLoader>.Instance.LoadBattleHeroCore(Singleton<TowerMapCore>.Instance.PlayerList);
    }

    
}
