/// <summary>
/// Exit reasons take values 0 to 3, and None is what an unset field holds.
/// </summary>
public enum ExitStatus
{
    None,
    Normal,
    TimeOut,
    Force,
}
