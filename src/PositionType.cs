/*
 * Enum with no access modifier, so it is internal; values are fixed at 0, 1 and 2, making Left the
 * default.
 */
using UnityEngine;

enum PositionType
{
    Left = 0,
    Center = 1,
    Right = 2
}
