/*
 * Hides every listed child in Awake, then from Start runs one coroutine per entry that reactivates
 * that child after its own Delay, so the entries appear on independent timers.
 */
using UnityEngine;
using System.Collections;


public class DelayActive : MonoBehaviour {

    [System.Serializable]
    public struct EffectStruct
    {
        public GameObject Child;
        public float Delay;
    }

    public EffectStruct[] EffectList;

    void Awake()
    {
        for (int i = 0; i < EffectList.Length; i++)
        {
            EffectList[i].Child.SetActive(false);
        }
    }

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < EffectList.Length; i++)
        {
            StartCoroutine(SetActive(EffectList[i]));
        }
    }

    /// <summary>
    /// 设置物体为激活状态
    /// </summary>
    IEnumerator SetActive(EffectStruct effect)
    {
        // WaitForSeconds counts scaled time, so a Time.timeScale of zero keeps the child hidden.
        yield return new WaitForSeconds(effect.Delay);

        effect.Child.SetActive(true);
    }

}
