/// <summary>
/// Its one method, Detect, returns an int whose meaning each implementer defines.
/// </summary>
public interface IDetect
{
    int Detect();
}
