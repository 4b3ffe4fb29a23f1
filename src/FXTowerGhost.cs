/*
 * After a random delay of 0 to 5 seconds, started through TimerAction, this enables the animator
 * at a random speed between 0.8 and 1.5. It also randomly scales each child UVFlow's horizontal
 * speed so ghost copies run out of step with one another.
 */
using UnityEngine;
public class FXTowerGhost : FXBase
{
    public Animator animator;
    void Start()
    {
        SingletonUnity<TimerAction>.Instance.DoAction(Random.Range(0.0f, 5.0f), Play);
    }
    void Play()
    {
        if (animator == null)
        {
            return;
        }
        animator.enabled = true;
        animator.speed = Random.Range(0.8f, 1.5f);
        UVFlow[] cUvFlow = gameObject.GetComponentsInChildren<UVFlow>();
        if (cUvFlow.Length > 0)
        {
            for (int i = 0; i < cUvFlow.Length; i++)
            {
                cUvFlow[i].uvSpeed.x *= Random.Range(0.9f, 1.3f);
            }
        }
    }
}
