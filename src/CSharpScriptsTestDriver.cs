/*
 * Runs the NUnitLite test runner once at startup, and only when RunTests is ticked in the
 * inspector.
 */
using UnityEngine;

public class CsharpScriptsTestDriver : MonoBehaviour
{

    public bool RunTests;
    // Use this for initialization
    void Start()
    {
        if (RunTests) {
            NUnitLiteUnityRunner.RunTests();
        }
    }
}
