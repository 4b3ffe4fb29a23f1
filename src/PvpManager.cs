/*
 * Turns taps on the PvP battlefield into network requests and passes server pushes into the game
 * logic. Each frame, a touch that begins outside the UI is projected onto the ground plane.
 * Tapping a living enemy hero sends a chase request. Any other tap sends a move request, unless
 * the local hero's state forbids moving. Pushes republished by PvpNet through Messenger reach the
 * handlers registered in OnEnable, and those hand them to a private PvpGamePlay. masterGo is read
 * as the local hero throughout.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.battle;

public class PvpManager : SingletonUnity<PvpManager>
{

    private PvpGamePlay pvpGamePlay = new PvpGamePlay();
    public Dictionary<int, int> hurtStat = new Dictionary<int, int>();

    public GameObject masterGo { get; set; }
    public PVP_SIDE MySide { get; set; }
    public int NextSkillIndex { get; set; }
    /// <summary>
    /// PvpNet.sendSwitchState sets this to true after each send and sends nothing while it is true;
    /// in this class only Start sets it back to false.
    /// </summary>
    public bool IsSendSwitchState { get; set; }
    public BattleStatus BattleStatus { get; set; }
    
    void OnEnable()
    {
        // Every listener added here is removed under the same key in OnDisable, so a disabled
        // manager receives no pushes.
        Messenger<PushUpdatePlayerPosition>.AddListener(ServerNetEvent.PushUpdatePlayerPosition.ToString(), ReceivePushUpdatePlayerPosition);
        Messenger<PushPvpChase>.AddListener(ServerNetEvent.PushPvpChase.ToString(), ReceivePushPvpChase);
        
        Messenger<PushPvpSwitchState>.AddListener(ServerNetEvent.PushPvpSwitchState.ToString(), ReceivePushPvpSwitchState);
        Messenger<PushPvpPropChange>.AddListener(ServerNetEvent.PushPvpPropChange.ToString(), ReceivePushPushPvpPropChange);

        Messenger<PushHeroReborn>.AddListener(ServerNetEvent.PushHeroReborn.ToString(), ReceivePushHeroReborn);
        Messenger<PushScoreChange>.AddListener(ServerNetEvent.PushScoreChange.ToString(), ReceivePushScoreChange);
        Messenger<PushAddBuff>.AddListener(ServerNetEvent.PushAddBuff.ToString(), ReceivePushAddBuff);
    }

    void OnDisable()
    {
        Messenger<PushUpdatePlayerPosition>.RemoveListener(ServerNetEvent.PushUpdatePlayerPosition.ToString(), ReceivePushUpdatePlayerPosition);
        Messenger<PushPvpChase>.RemoveListener(ServerNetEvent.PushPvpChase.ToString(), ReceivePushPvpChase);

        Messenger<PushPvpSwitchState>.RemoveListener(ServerNetEvent.PushPvpSwitchState.ToString(), ReceivePushPvpSwitchState);
        Messenger<PushPvpPropChange>.RemoveListener(ServerNetEvent.PushPvpPropChange.ToString(), ReceivePushPushPvpPropChange);

        Messenger<PushHeroReborn>.RemoveListener(ServerNetEvent.PushHeroReborn.ToString(), ReceivePushHeroReborn);
        Messenger<PushScoreChange>.RemoveListener(ServerNetEvent.PushScoreChange.ToString(), ReceivePushScoreChange);
        Messenger<PushAddBuff>.RemoveListener(ServerNetEvent.PushAddBuff.ToString(), ReceivePushAddBuff);
    }

    void Start()
    {
        IsSendSwitchState = false;
    }

    void Update()
    {
        bool isTouchBegan = false;
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began) 
            {
                isTouchBegan = true;
            }
        }

        // 是否点击到UI控件，如果是则认为是操作控件，和点击场景无关系
        if (isTouchBegan && !UICamera.Raycast(Input.mousePosition))
        {
            Debug.Log("Input.GetMouseButtonDown(0)");
            // Takes the point one unit in front of the camera under the touch, then scales the
            // camera-to-point vector until it reaches height 0: with the camera at y 10 and the
            // point at y 9.5, the factor is 10 / 0.5 = 20.
            Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1.0f);
            Vector3 orginPoint = Camera.main.ScreenToWorldPoint(mousePos);
            Vector3 camerPos = Camera.main.gameObject.transform.position;
            Vector3 deltaPoint = orginPoint - camerPos;
            Vector3 v = deltaPoint * camerPos.y / (camerPos.y-orginPoint.y);
            Vector3 clickPos = camerPos + v;
            clickPos.y = 0;
            // Taps whose ground point lies more than 13.96 units from the world origin are
            // ignored.
            if (clickPos.magnitude > 13.96f)
            {
                return;
            }
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            bool isChase = false;
            // A hit is a chase target only if it has a PlayerStatusController, has a different
            // raceType from the local hero and is not in PvpStateDie.
            if (Physics.Raycast(ray, out hit, 100))
            {
                GameObject hitGameObject = hit.collider.gameObject;
                PlayerStatusController playerStatus = masterGo.GetComponent<PlayerStatusController>();
                PlayerStatusController hitStatus = hitGameObject.GetComponent<PlayerStatusController>();
                if (hitStatus != null && playerStatus.raceType != hitStatus.raceType && !(hitStatus.voState is PvpStateDie))
                {
                    isChase = true;

                    int targetPlayerId = hitStatus.PlayerId;
                    // Sends the local hero's current x and z together with the target's PlayerId.
                    Singleton<PvpNet>.Instance.sendPvpChase(masterGo.transform.position.x, masterGo.transform.position.z, targetPlayerId);
                }
            }

            if (!isChase)
            {
                if (masterGo != null)
                {
                    VisibleObjectState voState = masterGo.GetComponent<PlayerStatusController>().voState;
                    bool isMove = true;
                    // Any of the listed states blocks the move request, and so does
                    // PvpStateSkilling with skill index 1; every other state lets the request
                    // through.
                    if (voState is LiveStateYun 
                        || voState is PvpStateDie
                        || voState is LiveStateBeatBack
                        || voState is LiveStateHurt
                        || voState is LiveStateHurtJump
                        || voState is LiveStateHurtPao
                        || voState is LiveStatePush
                        || voState is LiveStateYunHurt) 
                    {
                        isMove = false;
                    } 
                    else if(voState is PvpStateSkilling)
                    {
                        int skillIndex = ((PvpStateSkilling)voState).SkillIndex;
                        if (skillIndex == 1)
                        {
                            isMove = false;
                        }
                    }


                    if (isMove)
                    {
                        // The start point is the hero's current position and the target is the
                        // projected ground point.
                        Singleton<PvpNet>.Instance.sendSyncPosition(true, masterGo.transform.position.x, masterGo.transform.position.z, clickPos.x, clickPos.z);
                    }
                }
            }
        }
    }


    #region 接收网络消息

    private void ReceivePushUpdatePlayerPosition(PushUpdatePlayerPosition msg)
    {
        // Each handler in this region passes its push message unchanged to pvpGamePlay.
        pvpGamePlay.receivePlayerPositionUpdate(msg);
    }

    private void ReceivePushPvpChase(PushPvpChase msg)
    {
        pvpGamePlay.receivePushPvpChase(msg);
    }

    private void ReceivePushPvpSwitchState(PushPvpSwitchState msg)
    {
        pvpGamePlay.receivePushPvpSwitchState(msg);
    }

    private void ReceivePushPushPvpPropChange(PushPvpPropChange msg)
    {
        pvpGamePlay.receivePushPushPvpPropChange(msg);
    }

    private void ReceivePushHeroReborn(PushHeroReborn msg) 
    {
        pvpGamePlay.receivePushHeroReborn(msg);
    }

    private void ReceivePushScoreChange(PushScoreChange msg) 
    {
        pvpGamePlay.receivePushScoreChange(msg);
    }

    private void ReceivePushAddBuff(PushAddBuff msg) 
    {
        pvpGamePlay.receivePushAddBuff(msg);
    }

    #endregion

    public void beginDeadCd(GameObject _gameObject) 
    {
    }

}
