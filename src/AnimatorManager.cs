/*
 * Drives Animator parameters by AnimatorType. Each enum value's name is used as the parameter or
 * state name, so those names must match the Animator controller.
 */
using UnityEngine;
using System.Collections;

public class AnimatorManager : SingletonUnity<AnimatorManager> {

    public void DoAct(Animator ani, AnimatorType n, bool b) {
        ani.SetBool(n.ToString(), b);        
    }
    public void DoAct(Animator ani, AnimatorType n)
    {
        ani.speed = 1f;
        ani.SetTrigger(n.ToString());
    }
    public void DoAct(Animator ani, AnimatorType n, float v) {
        StartCoroutine(Fade(ani, n, v));
    }
    public void DoActFast(Animator ani, AnimatorType n, float v)
    {
        ani.SetFloat (n.ToString(), v );
    }

    public void BreakAct(Animator ani, AnimatorType n)
    {
        ani.Play(n.ToString(), 0, 0);
    }

    IEnumerator Fade(Animator ani, AnimatorType n, float v)
    {
        float s = ani.GetFloat(n.ToString());
        float e = v;

		float t = 0f;
		// Each frame, t grows by deltaTime/0.2, so the ramp takes about 0.2 scaled seconds. Lerp
		// clamps t, so the last frame lands exactly on v.
		while(t < 1f){
			t += Time.deltaTime/0.2f;
			ani.SetFloat(n.ToString(), Mathf.Lerp(s, e, t));
			yield return null;
		}
    }

    public void SetNoTimeScale(Animator ani)
    {
        ani.updateMode = AnimatorUpdateMode.UnscaledTime;
    }
}
