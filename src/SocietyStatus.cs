using game.module.guild;

/// <summary>
/// Guild state: asks the server for the player's guild; SocietyCore opens the guild panel with the answer,
/// showing the guild or the join view.
/// </summary>
public class SocietyStatus : PartBase<SocietyType>
{
    public SocietyStatus()
    {
    }

    public override void OnWait()
    {
        base.OnWait();
        Messenger<C2SGuildList>.Invoke(ClientNetEvent.C2SGuildList.ToString(), new C2SGuildList());
    }

    public override void OnEnter()
    {
        base.OnEnter();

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
