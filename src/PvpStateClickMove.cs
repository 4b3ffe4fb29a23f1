/*
 * Walks a hero toward a fixed ground point at its move speed while turning to face it. Once the
 * point is reached, it hands the hero back to IDLE through its PlayerStatusController.
 */
using UnityEngine;

public class PvpStateClickMove : VisibleObjectState
{
    private Vector3 _endPosition;

    public PvpStateClickMove(GameObject myHero, Vector3 targetPosition)
        :base(myHero)
    {
        this._endPosition = targetPosition;
    }

    /// <summary>
    /// EndPosition stays at zero until it is set through the property.
    /// </summary>
    public PvpStateClickMove(GameObject myHero)
        : base(myHero)
    {
    }

    public Vector3 EndPosition 
    {
        get { return _endPosition; }
        set { _endPosition = value; }
    }

    public override void enter()
    {
        Animator animator = _gameObject.GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetFloat(ActionUtil.ACTION_MOVE, 1f);
            animator.CrossFade(ActionUtil.ACTION_MOVE, 0.1f);
        }
    }

    public override void update(float dt)
    {
        // MoveTowards lands exactly on the end point once a step covers the remaining distance, so
        // this check fails on the next frame and the state ends.
        if (_endPosition != _gameObject.transform.position)
        {
            PlayerStatusController playerStatus = _gameObject.GetComponent<PlayerStatusController>();
            float moveSpeed = playerStatus.getMoveSpeed();
            _gameObject.transform.position = Vector3.MoveTowards(_gameObject.transform.position,
                _endPosition, Time.deltaTime * moveSpeed);

            Quaternion targetRotation = Quaternion.LookRotation(_endPosition
                - _gameObject.transform.position, Vector3.up);
            _gameObject.transform.rotation = Quaternion.Slerp(_gameObject.transform.rotation,targetRotation, Time.deltaTime * 6f);
        }
        else 
        {
            _gameObject.GetComponent<PlayerStatusController>().transferState(VO_STATE.IDLE);
        }
    }
}
