/// <summary>
/// Two targets an offset can apply to: Label is 0 and Content is 1.
/// </summary>
public enum ButtonOffsetTarType
{
    Label,
    Content,
}
