/// <summary>
/// Groups four private stage-state handlers, all with empty bodies.
/// </summary>
public class IStage
{
    private void OnNextPoint()
    {

    }

    //自动战斗状态，开始战斗
    private void OnReadyFight()
    {

    }

    //战斗状态，战斗状态//获取战斗信息
    private void OnFight()
    {

    }
    //战斗胜利状态，当前战斗结束，获取战利品
    private void OnFightOver()
    {

    }
}
