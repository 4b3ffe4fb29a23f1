// Stand-in for the NUnitLite runner for Unity (NUnitLiteUnityRunner), which ran NUnit tests inside
// the player. The game ships no NUnit tests (its tests are the project's xunit ones), so a run
// finds nothing to run; it only counts the calls.
public static class NUnitLiteUnityRunner
{
    public static int runCount;

    public static void RunTests()
    {
        runCount++;
        UnityEngine.Debug.Log("NUnitLiteUnityRunner: no NUnit tests in this build");
    }
}
