/// <summary>
/// Four input modes take values 0 to 3, and Press is the zero default.
/// </summary>
public enum ExecuteType
{
    Press,
    Click,
    All,
    PressOrClick,
}
