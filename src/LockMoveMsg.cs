/// <summary>
/// Struct with one bool, so a default instance has isMove set to false.
/// </summary>
public struct LockMoveMsg
{
    public bool isMove;
}
