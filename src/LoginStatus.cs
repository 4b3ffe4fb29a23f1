/// <summary>
/// OnWait loads the "Login" level. OnEnter opens the login panel and calls Init on
/// LoginPanel.Instance when that instance exists.
/// </summary>
public class LoginStatus:PartBase<LogoType>
{
    public LoginStatus()
    {
    }

    public override void OnWait()
    {
        ApplicationHelper.LoadLevel("Login");
        base.OnWait();
    }

    public override void OnEnter()
    {
        base.OnEnter();

        UIManager.mInstance.Open(HudType.LoginPanel);

        if (LoginPanel.Instance != null)
        {
            LoginPanel.Instance.Init();
        }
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
