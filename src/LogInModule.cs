/// <summary>
/// The sign-in ways; the one last used is kept under "LoginTypes" so the login screen can sign in the
/// same way again (LoginPanel.OpenLoginType).
/// </summary>
public class LogInModule
{
    public enum LogInTypes
    {
        TYPE_guest = 0,
        TYPE_QQLogin = 1,
        TYPE_WXLogin = 2,
    }
}
