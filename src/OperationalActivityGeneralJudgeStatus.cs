/*
 * Each time this object is enabled, it scans the activity list of the OperationalActivityCore
 * singleton and broadcasts one ActivityButtonActiveChanged message saying whether any counted
 * activity is not finished.
 */
using UnityEngine;

public class OperationalActivityGeneralJudgeStatus : MonoBehaviour
{
    void OnEnable()
    {
        bool isActive = false;
        for (int i = 0; i < Singleton<OperationalActivityCore>.Instance.ioActivityItemList.Count; i++)
        {
            // Entries with template_id 4 never affect the result, whatever their times.
            if (Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i].template_id == 4)
                continue;
            if (OperationalActivityCore.GetOperationalActivityStatusByTime(Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i].start_time, Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i].end_time, Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i].type) != OperationalActivityStatus.Finish)
            {
                isActive = true;
                // One unfinished entry settles the result, so the scan stops there.
                break;
            }
        }

        // Sent even when false: an empty list or all entries finished gives false.
        Messenger<PartType, bool>.Invoke(MainChannel.Get("ActivityButtonActiveChanged"), PartType.OperationalActivityGrenaral, isActive);
    }
}
