/*
 * Scene bootstrap: in Awake it keeps the app running in the background, stops screen sleep, caps
 * the frame rate at 30, registers itself and sets up NetLogicCenter's events. On quit it closes
 * the socket through NetWorkManager.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    static GameController _Instance;
    public static GameController mInstance
    {
        get
        {
            return _Instance;
        }
    }

    void Awake()
    {
        Application.runInBackground = true;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 30;
        _Instance = this;
        InitLogic();
    }
    void OnApplicationQuit()
    {
        NetWorkManager.CloseSocket(-1);
    }

    private void InitLogic()
    {
        Singleton<NetLogicCenter>.Instance.InitEvents();
    }
}
