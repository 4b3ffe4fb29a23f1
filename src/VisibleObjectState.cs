/*
 * Models one visible object's behaviour as exchangeable states kept on its VoStatusControll
 * component, which holds the current state, the previous one and a map from VO_STATE values to
 * state instances. Subclasses override the empty enter, update, exit and dieTarget hooks. The
 * transferState overloads always exit the old state before storing the new one and entering it.
 * The target overload first checks the scene: in PVP or craft scenes, for the locally controlled
 * object, it sends a network request instead of entering an attack state.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.battle;

public class VisibleObjectState
{
    /// <summary>
    /// Every transfer reads and writes the state fields of this object's VoStatusControll, so the
    /// object must carry that component.
    /// </summary>
    protected GameObject _gameObject;
    public VisibleObjectState(GameObject pGo)
    {
        _gameObject = pGo;
    }

    public virtual void enter() { }
    public virtual void update(float dt) { }
    public virtual void exit() { }
    public virtual void dieTarget(GameObject pDieTargetHero) { }

    /// <summary>
    /// Ends the current state, if any, and stores and enters the new one.
    /// </summary>
    public void transferState(VisibleObjectState newState)
    {
        VoStatusControll tVoSC = _gameObject.GetComponent<VoStatusControll>();
        VisibleObjectState lastState = tVoSC.voState;
        if (lastState != null)
        {
            lastState.exit();
        }
        tVoSC.voState = newState;
        tVoSC.voStatePrev = lastState;

        newState.enter();
    }

    public void transferState(VO_STATE newState)
    {
        VoStatusControll tVoSC = _gameObject.GetComponent<VoStatusControll>();
        // The state instances come from the component's map, so repeated switches to the same
        // VO_STATE reuse one object.
        VisibleObjectState newVoState = tVoSC.stateMap[newState];
        VisibleObjectState oldVoState = tVoSC.voState;
        if (oldVoState != null)
        {
            oldVoState.exit();
        }
        if (newVoState != null)
        {
            tVoSC.voState = newVoState;
            tVoSC.voStatePrev = oldVoState;
            newVoState.enter();
        }
    }

    public void transferState(VO_STATE newState, GameObject targetHero)
    {
        // In a PVP scene the master object only sends a prepare-attack request with its x/z
        // position; no local state changes.
        if (LongExistManager.Instance.getSceneId() == ConstGame.PVP_ID && _gameObject == PvpManager.Instance.masterGo)
        {
            PvpNet.Instance.sendSwitchState(_gameObject.transform.position.x, _gameObject.transform.position.z, PVP_STATE.PVP_STATE_PREPARE_ATTACK, targetHero, 0, 0);
            return;
        }
        // The craft branch applies only to the object owned by the local player.
        if (LongExistManager.Instance.getSceneId() == ConstGame.CRAFT_ID && _gameObject.GetComponent<CraftStatusController>().PlayerId == NetData.mPlayerData.mID)
        {
            if (targetHero == null)
            {
                // With no target, the candidates are the uuids of non-null objects from
                // getLivingObjs(1) that are not in LiveStateDie.
                List<int> livingObjs = new List<int>();
                HashSet<GameObject> aliveObjList = OrcFindTargetManager.getLivingObjs(1);
                foreach (var item in aliveObjList)
                {
                    if (item != null && !(item.GetComponent<VoStatusControll>().voState is LiveStateDie))
                    {
                        livingObjs.Add(item.GetComponent<CraftStatusController>().uuid);
                    }
                }
                // A chase request is sent when any candidate exists, otherwise an idle request.
                if (livingObjs.Count > 0)
                {
                    CraftNet.Instance.sendSwitchStatus(_gameObject, PVP_STATE.PVP_STATE_CHASE, livingObjs, 0, true, 0);
                }
                else
                {
                    CraftNet.Instance.sendSwitchStatus(_gameObject, PVP_STATE.PVP_STATE_IDLE, null, 0, true, 0);
                }
                // Locally the object only goes to IDLE; the requested state is not entered here.
                transferState(VO_STATE.IDLE);
            }
            
            else
            {
                int tgtUuid = targetHero.GetComponent<VoStatusControll>().uuid;
                List<int> tgLst = new List<int>();
                tgLst.Add(tgtUuid);
                CraftNet.Instance.sendSwitchStatus(_gameObject, PVP_STATE.PVP_STATE_PREPARE_ATTACK, tgLst, 0, true, 0);
                transferState(VO_STATE.IDLE);
            }
            return;
        }

        VoStatusControll tVoSC = _gameObject.GetComponent<VoStatusControll>();
        // Only PREPARE_ATTACK and ATTACK act here, and their map entries must be of the matching
        // state class for the casts to succeed.
        switch (newState)
        {
            case VO_STATE.PREPARE_ATTACK:
                LiveStatePrepareAttack tLspa = (LiveStatePrepareAttack)tVoSC.stateMap[newState];
                // The attackee is set before the transfer so the state's enter() already sees the
                // target.
                tLspa.setAttackee(targetHero);
                transferState(newState);
                break;
            case VO_STATE.ATTACK:
                LiveStateAttack tLsa = (LiveStateAttack)tVoSC.stateMap[newState];
                tLsa.setAttackee(targetHero);
                transferState(newState);
                break;
        }
    }
}
