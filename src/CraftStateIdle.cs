using UnityEngine;

/// <summary>
/// Idle of a craft fighter: the server decides when it moves or fights, so idle only stops the move
/// animation and does nothing per frame.
/// </summary>
public class CraftStateIdle : LiveStateIdle
{
    public CraftStateIdle(GameObject pGo)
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
