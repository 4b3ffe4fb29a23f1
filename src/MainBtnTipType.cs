/// <summary>
/// The main-screen modules whose buttons show a tip mark, under the names the lobby title uses; each is
/// the MainModuleType that GameAssistManager sends with NewMsgToMain.
/// </summary>
public class MainBtnTipType
{
    public const MainModuleType Mail = MainModuleType.MailBox;
    public const MainModuleType TimeTurntable = MainModuleType.TimeTurntable;
}
