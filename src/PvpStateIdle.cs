/*
 * Idle state for a PvP hero: on entry it sets the Animator's move value to 0, and update and exit
 * do nothing.
 */
using UnityEngine;

public class PvpStateIdle : LiveStateIdle
{
    public PvpStateIdle(GameObject pGo)
        : base(pGo)
    {
    }

    public override void enter()
    {
        Animator animator = _gameObject.GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetFloat(ActionUtil.ACTION_MOVE, 0f);
        }
    }

    public override void update(float dt)
    {

    }

    public override void exit()
    {

    }
}
