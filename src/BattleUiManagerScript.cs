/*
 * Stores the most recently awakened instance in a private static field.
 */
using UnityEngine;

public class BattleUiManagerScript : MonoBehaviour
{
    private static BattleUiManagerScript _Instance = null;
    void Awake()
    {
        _Instance = this;
    }
}
