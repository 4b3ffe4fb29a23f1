/// <summary>
/// Messenger payload of a setting change the server confirmed: Type is the setting number, Value 0 is
/// off and anything else on.
/// </summary>
public struct RecieveSettingUpdateMsg
{
    public int Type;
    public int Value;
}
