/// <summary>
/// A setting's value as the server keeps it: 0 off, 1 on.
/// </summary>
public enum SettingType
{
    Disable = 0,
    Enable = 1,
}
