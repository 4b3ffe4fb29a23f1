/*
 * Moves a hero toward a target hero each frame until it is within attack range. Only the local
 * hero, PvpManager.masterGo, reports back to the server. It asks for a switch to prepare-attack on
 * arrival, or to idle if the target is gone, and then stops updating. Other heroes simply stop
 * moving once in range.
 */
using game.module.battle;
using UnityEngine;

// 追踪敌人
public class PvpStateChase : VisibleObjectState
{
    private GameObject _chaseTarget;
    private Vector3 _endPosition;
    private Vector3 _deltaPosition;
    /// <summary>
    /// Once true, update does nothing more for the rest of this state; enter sets it to false.
    /// </summary>
    private bool sendPrepareAttackMsg;

    public PvpStateChase(GameObject pGo, GameObject chaseTarget)
        : base(pGo)
    {
        _chaseTarget = chaseTarget;
    }

    public PvpStateChase(GameObject pGo)
        : base(pGo)
    {

    }

    public GameObject ChaseTarget 
    {
        get { return _chaseTarget; }
        set { _chaseTarget = value; }
    }

    public override void enter()
    {
        // Without a target, the hero enters without starting the move animation or adjusting its
        // height.
        if (_chaseTarget == null)
        {
            Debug.Log("chase target is null!");
            sendPrepareAttackMsg = false;
            return;
        }

        Animator animator = _gameObject.GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetFloat(ActionUtil.ACTION_MOVE, 1f);
        }

        // 脚始终在地面上，以免像牛魔王落地时调整脚落地问题
        _gameObject.transform.position = new Vector3(_gameObject.transform.position.x, 0,
            _gameObject.transform.position.z);

        sendPrepareAttackMsg = false;
    }

    public override void update(float dt)
    {
        if (sendPrepareAttackMsg)
        {
            return;
        }
        PlayerStatusController playerStatus = _gameObject.GetComponent<PlayerStatusController>();
        if (_chaseTarget == null)
        {
            if (_gameObject == SingletonUnity<PvpManager>.Instance.masterGo)
            {
                Singleton<PvpNet>.Instance.sendSwitchState(_gameObject.transform.position.x, _gameObject.transform.position.z,
                   game.module.battle.PVP_STATE.PVP_STATE_IDLE, null, 0);
                sendPrepareAttackMsg = true;
            }
            return;
        }
        float attackDistance = playerStatus.getAttackDistance();
        // A gap up to attackDistance plus 0.01 counts as in range: with range 2, a gap of 2.005
        // ends the chase.
        if (Vector3.Distance(_gameObject.transform.position, _chaseTarget.transform.position) < attackDistance + 0.01f)
        {
            if (_gameObject == SingletonUnity<PvpManager>.Instance.masterGo) 
            {
                // The flag is set first so that no later frame repeats the request.
                sendPrepareAttackMsg = true;
                Singleton<PvpNet>.Instance.sendSwitchState(_gameObject.transform.position.x, _gameObject.transform.position.z,
                    game.module.battle.PVP_STATE.PVP_STATE_PREPARE_ATTACK, _chaseTarget, 0);
            }
            return;
        }

        Quaternion targetRotation = Quaternion.LookRotation(_chaseTarget.transform.position
            - _gameObject.transform.position, Vector3.up);
        // Turns toward the target by a fraction of six times the frame time, then steps at most dt
        // times the move speed without passing the target's position.
        _gameObject.transform.rotation = Quaternion.Slerp(_gameObject.transform.rotation,
                targetRotation, Time.deltaTime * 6f);

        float moveSpeed = playerStatus.getMoveSpeed();
        _gameObject.transform.position = Vector3.MoveTowards(_gameObject.transform.position, _chaseTarget.transform.position, dt * moveSpeed);
    }

    public override void exit()
    {
        Animator animator = _gameObject.GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetFloat(ActionUtil.ACTION_MOVE, 0f);
        }
    }
}
