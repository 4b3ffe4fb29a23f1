/*
 * Integer codes for secret-war mode, formation side and panel type, kept as constants.
 */
using UnityEngine;

public class SecretConst
{
    public const int SECRETWAR_TPE_COPY = 1;
    public const int SECRETWAR_TPE_WAR = 2;

    public const int FORMATION_UP = 0;
    public const int FORMATION_DOWN = 1;

    public const int PANEL_TYPE_LEVEL_SELECT = 0;
    public const int PANEL_TYPE_FORMATION = 1;
}
