/// <summary>
/// Its single Init method receives a ScriptModel to set up an implementer.
/// </summary>
public interface IScript
{
    void Init(ScriptModel scriptModel);
}
