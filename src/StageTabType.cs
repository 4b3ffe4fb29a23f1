/*
 * Enum with no access modifier, so it is internal, numbered Normal, Elite, Team, BtnPoint from
 * zero.
 */
using UnityEngine;

enum StageTabType
{
    Normal,
    Elite,
    Team,
    BtnPoint
}
