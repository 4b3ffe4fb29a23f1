/// <summary>
/// Five states numbered from ADJUST at 0 to GUIDE at 4.
/// </summary>
public enum WheelStatus
{
    ADJUST,
    IDLE,
    BATTLE,
    WIN,
    GUIDE,
}
