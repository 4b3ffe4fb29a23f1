/*
 * Names SecretMap messages and wraps server messages as payloads. Get prefixes "SecretMap_", so
 * S2CSecretWar becomes "SecretMap_S2CSecretWar". S2CSecretHeroMsg and S2CSecretWarMsg each hold
 * one game.module.secret message object, so it can be passed as a single value.
 */
using UnityEngine;

using game.module.secret;

public class SecretMapChannel : MonoBehaviour
{
    private const string channelName = "SecretMap";
    public static string Get(string type)
    {
        return "SecretMap_" + type;
    }
}

public class SecretMapMsg : MonoBehaviour
{
    public const string SecretGoToSence = "SecretGoToSence";
    public const string SecretMapChange = "SecretMapChange";
    public const string SelectItem = "SelectItem";
    public const string RefreshMapAward = "RefreshMapAward";
    public const string UpdateUsedHero = "UpdateUsedHero";
    public const string SecretFormationUp = "SecretFormationUp";
    public const string SecretFormationDown = "SecretFormationDown";
    public const string S2CSecretHero = "S2CSecretHero";
    public const string S2CSecretNpcResurrect = "S2CSecretNpcResurrect";
    public const string S2CSecretWar = "S2CSecretWar";
    public const string SecretFormation = "SecretFormation";

}


public struct S2CSecretHeroMsg
{
    /// <summary>
    /// Holds a reference to the message object as it was received.
    /// </summary>
    public game.module.secret.S2CSecretHero Msg;

    public S2CSecretHeroMsg(game.module.secret.S2CSecretHero msg)
    {
        Msg = msg;
    }
}

public struct S2CSecretWarMsg
{
    /// <summary>
    /// Holds a reference to the war message object as it was received.
    /// </summary>
    public game.module.secret.S2CSecretWar Msg;

    public S2CSecretWarMsg(game.module.secret.S2CSecretWar msg)
    {
        Msg = msg;
    }
}
