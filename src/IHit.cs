/// <summary>
/// Its single hook, BeHit, takes no arguments and returns nothing.
/// </summary>
public interface IHit
{
    void BeHit();
}
