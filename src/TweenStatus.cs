/*
 * Four states numbered from zero, so a default TweenStatus is Wait.
 */
using UnityEngine;

public enum TweenStatus
{
    Wait,
    Progress,
    Over,
    Clear,
}
