/// <summary>
/// It declares one void method, ClearSingletion, which takes no arguments.
/// </summary>
public interface ISingleton
{
    void ClearSingletion();
}
