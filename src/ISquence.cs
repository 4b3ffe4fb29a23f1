/// <summary>
/// Lifecycle contract made of Update, Run, Pause, Stop and Clear, each void and parameterless.
/// </summary>
public interface ISquence
{
    void Update();

    void Run();

    void Pause();
    
    void Stop();

    void Clear();
}
