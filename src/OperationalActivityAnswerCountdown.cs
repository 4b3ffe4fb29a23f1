/// <summary>
/// Drives the answer activity's main-screen button from server time while this component is
/// enabled. Once OperationalActivityCore has a start time, the coroutine hides the button if
/// today's end has already passed. Otherwise it shows the button from one hour before the start and
/// sets the tip count at the start. It then broadcasts the time left to the end every second on
/// "AnswerTimeSpan" and hides the button five seconds after the end.
/// </summary>
public class OperationalActivityAnswerCountdown : UnityEngine.MonoBehaviour
{
    public OperationalActivityAnswerCountdown()
    {
    }

    private void OnEnable()
    {
        // Started by name because Unity's StopCoroutine(string) in OnDisable only stops coroutines
        // started that way.
        base.StartCoroutine("CalculateAnsswerCountdown");
        return;
    }

    private void OnDisable()
    {
        base.StopCoroutine("CalculateAnsswerCountdown");
        return;
    }

    private System.Collections.IEnumerator CalculateAnsswerCountdown()
    {
        while (Singleton<OperationalActivityCore>.Instance.pushActivityStartTime == null)
        {
            yield return null;
        }
        // Entry 0 is refreshed from server time below; entry 1 is the moment waited for before the
        // countdown, and entry 2 is the end it counts to.
        System.DateTime[] timeDatas = Singleton<OperationalActivityCore>.Instance.GetTodayAnsswerDateTimes();
        // If now is already past the end, the button is hidden and the tip cleared with no
        // countdown.
        if (timeDatas[0].Subtract(timeDatas[2]).TotalSeconds > 0d)
        {
            Messenger<PartType, bool>.Invoke(MainChannel.Get("ActivityButtonActiveChanged"), PartType.OperationalActivityAnswer, false);
            GameAssistManager.SetMainTipsCount(MainModuleType.OperationalActivityAnswer, PartType.OperationalActivityAnswer, 0, true);
            yield break;
        }
        System.TimeSpan timeSpan = timeDatas[1].Subtract(timeDatas[0]);
        // Polls once a second until the start is at most an hour away.
        while (timeSpan.TotalHours > 1d)
        {
            yield return new UnityEngine.WaitForSeconds(1f);
            timeDatas[0] = OperationalActivityCore.ConvertTimestampToDateTime(SingletonUnity<GameManager>.Instance.serverTime);
            timeSpan = timeDatas[1].Subtract(timeDatas[0]);
        }
        Messenger<PartType, bool>.Invoke(MainChannel.Get("ActivityButtonActiveChanged"), PartType.OperationalActivityAnswer, true);
        GameAssistManager.SetMainTipsCount(MainModuleType.OperationalActivityAnswer, PartType.OperationalActivityAnswer, 0, true);
        timeSpan = timeDatas[1].Subtract(timeDatas[0]);
        while (timeSpan.TotalSeconds > 0d)
        {
            yield return new UnityEngine.WaitForSeconds(1f);
            timeDatas[0] = OperationalActivityCore.ConvertTimestampToDateTime(SingletonUnity<GameManager>.Instance.serverTime);
            timeSpan = timeDatas[1].Subtract(timeDatas[0]);
        }
        int i = 0;
        while (i < Singleton<OperationalActivityCore>.Instance.ioActivityItemList.Count)
        {
            // At the start, the item with template_id 4 gets a tip of 1 if total_award_getted is 1
            // or has_tip is set.
            if (Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i].template_id == 4)
            {
                if (Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i].total_award_getted == 1 || Singleton<OperationalActivityCore>.Instance.ioActivityItemList[i].has_tip)
                {
                    GameAssistManager.SetMainTipsCount(MainModuleType.OperationalActivityAnswer, PartType.OperationalActivityAnswer, 1, true);
                }
            }
            i += 1;
        }
        timeSpan = timeDatas[2].Subtract(timeDatas[0]);
        // Runs to five seconds past the end, so listeners also receive negative spans; the answer
        // panel shows its finish mask on those.
        while (timeSpan.TotalSeconds > -5d)
        {
            Messenger<System.TimeSpan>.Invoke(OperationalActivityChannel.Get("AnswerTimeSpan"), timeSpan);
            yield return new UnityEngine.WaitForSeconds(1f);
            timeDatas[0] = OperationalActivityCore.ConvertTimestampToDateTime(SingletonUnity<GameManager>.Instance.serverTime);
            timeSpan = timeDatas[2].Subtract(timeDatas[0]);
        }
        Messenger<PartType, bool>.Invoke(MainChannel.Get("ActivityButtonActiveChanged"), PartType.OperationalActivityAnswer, false);
        GameAssistManager.SetMainTipsCount(MainModuleType.OperationalActivityAnswer, PartType.OperationalActivityAnswer, 0, true);
    }
}
