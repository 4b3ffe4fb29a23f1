/// <summary>
/// The values are explicit from 1 to 4 and none is 0, so a default field holds an unnamed value.
/// </summary>
public enum EChannelState
{
    Public = 1,
    Private = 2,
    Team = 3,
    System = 4
}
