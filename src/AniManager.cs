/*
 * Sets Animator parameters and plays states named after the Act members through ToString, so the
 * controller's names must match the enum spelling exactly. The float overload of DoAct eases the
 * value through a coroutine, while DoActFast sets it at once.
 */
using UnityEngine;
using System.Collections;
public class AniManager : MonoBehaviour
{
    public enum Act
    {
        none,
        move,
        attack,
        skill1,
        skill2,
        skill3,
        skill4,
        hit,
        die,
        win,
        sing
    }
    static AniManager _Instance;
    public static AniManager mInstance
    {
        get
        {
            return _Instance;
        }
    }
    void Awake()
    {
        // The last instance to wake wins, and mInstance is null before any Awake has run.
        _Instance = this;
    }
    public void DoAct(Animator ani, Act n, bool b)
    {
        ani.SetBool(n.ToString(), b);
    }
    public void DoAct(Animator ani, Act n)
    {
        ani.SetTrigger(n.ToString());
    }
    public void DoAct(Animator ani, Act n, float v)
    {
        StartCoroutine(Fade(ani, n, v));
    }
    public void DoActFast(Animator ani, Act n, float v)
    {
        ani.SetFloat(n.ToString(), v);
    }
    public void BreakAct(Animator ani, Act n)
    {
        // Restarts the named state on layer 0 from normalized time 0, even when it is already
        // playing.
        ani.Play(n.ToString(), 0, 0);
    }
    //动画渐入渐出
    IEnumerator Fade(Animator ani, Act n, float v)
    {
        float start = ani.GetFloat(n.ToString());
        float end = v;
        float t = 0;
        while (t < 1.0f)
        {
            // Dividing by 0.2 makes t reach 1 in about 0.2 s: at 30 fps each frame adds about
            // 0.17, so roughly six frames; Lerp clamps t, so the last write is exactly v.
            t += Time.deltaTime / 0.2f;
            ani.SetFloat(n.ToString(), Mathf.Lerp(start, end, t));
            yield return null;
        }
    }


}
