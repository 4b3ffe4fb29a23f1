// Stand-in for the sign-in SDK's platform ids (PlayformBaseType), the numbers that
// TALNORELLogin.U2NLoginPlatform and the login reply's platform field carry; the values follow
// TORVITRO.ePlatform. The game passes these as ints and casts ints back, so the type converts
// both ways.
public struct PlayformBaseType
{
    public static readonly PlayformBaseType PB_None = new PlayformBaseType(0);
    public static readonly PlayformBaseType PB_Calsaria = new PlayformBaseType(1);
    public static readonly PlayformBaseType PB_Facebook = new PlayformBaseType(3);
    public static readonly PlayformBaseType PB_Guest = new PlayformBaseType(4);

    readonly int _value;

    PlayformBaseType(int value)
    {
        _value = value;
    }

    public static implicit operator int(PlayformBaseType type)
    {
        return type._value;
    }

    public static explicit operator PlayformBaseType(int value)
    {
        return new PlayformBaseType(value);
    }
}
