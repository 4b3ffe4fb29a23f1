/// <summary>
/// Stamina state: offers to buy stamina (GameAssistManager.DoBuyEnergy). It has no screen of its own, so it
/// is never put on the back stack.
/// </summary>
public class TiLiStatus : PartBase<TiLiStatusType>
{
    public TiLiStatus()
    {
    }

    public override void OnWait()
    {
        base.OnWait();
        OnEnter();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        GameAssistManager.DoBuyEnergy();
    }

    public override void Update()
    {
        base.Update();
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
