// Stand-in for the anti-cheat kit's speed-hack detector (SpeedHackDetector). Nothing is measured
// here: it records what it is asked and does nothing else, so the detection callback never fires.
using System;

public class SpeedHackDetector
{
    static SpeedHackDetector _instance;

    public static SpeedHackDetector Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SpeedHackDetector();
            }
            return _instance;
        }
    }

    /// <summary>How many suspicious readings the detector tolerates before it reports.</summary>
    public int maxFalsePositives;

    /// <summary>Whether StartDetection was called.</summary>
    public bool isRunning;

    /// <summary>The callback StartDetection was given; this stand-in never calls it.</summary>
    public Action detectionCallback;

    public static void StartDetection(Action callback)
    {
        Instance.isRunning = true;
        Instance.detectionCallback = callback;
    }
}
