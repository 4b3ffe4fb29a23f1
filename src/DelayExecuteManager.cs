/*
 * Runs a callback, with or without a parameter bag, after a delay by starting a coroutine on the
 * component registered as Instance. Instance is set in Awake, so it is null until one exists, and
 * the latest Awake wins.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class DealyExecuteManager : MonoBehaviour
{
    static DealyExecuteManager _instance;
    public static DealyExecuteManager Instance
    {
        get { return _instance; }
    }

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 延迟执行
    /// </summary>
    /// <param name="action">方法</param>
    /// <param name="delaySeconds">延迟的秒数</param>
    public void DelayExecute(Action action, float delaySeconds = 1.0f)
    {
       // The coroutine belongs to this component, so deactivating or destroying its GameObject
       // cancels pending calls.
       StartCoroutine(WaitForSeconds(action, delaySeconds));
    }

    public IEnumerator WaitForSeconds(Action action, float delaySeconds)
    {
        // WaitForSeconds uses scaled time, so a zero timeScale holds the call back.
        yield return new WaitForSeconds(delaySeconds);
        action();
    }

     /// <summary>
    /// 延迟执行带参
    /// </summary>
    /// <param name="action">方法</param>
    /// <param name="paramer">参数</param>
    /// <param name="delaySeconds">延迟的秒数</param>
    public void DelayExecute(Action<DelayExecuteParamer> action, DelayExecuteParamer paramer, float delaySeconds = 1.0f)
    {
        StartCoroutine(WaitForSecondsByParsms(action, paramer, delaySeconds));
    }

    public IEnumerator WaitForSecondsByParsms(Action<DelayExecuteParamer> action, DelayExecuteParamer paramer, float delaySeconds)
    {
        yield return new WaitForSeconds(delaySeconds);
        action(paramer);
    }
}

public class DelayExecuteParamer
{
    /// <summary>
    /// Holds the constructor arguments in call order.
    /// </summary>
    public List<object> paramers = new List<object>();

    public DelayExecuteParamer(params object[] args)
    {
        for (int i = 0; i < args.Length; i++)
        {
            paramers.Add(args[i]);
        }
    }
}
