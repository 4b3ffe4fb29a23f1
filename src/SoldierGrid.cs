/*
 * A monster slot that adds a revive button on top of MemberBase, shown while the unit is dead. A
 * tap reads the diamond cost from OthersModel entry 1574. With enough diamonds it asks for
 * confirmation and sends a resurrect request for this slot's npc site; otherwise it offers
 * recharge. A reply for this site restores HP and anger and refreshes the button.
 */
using UnityEngine;
using game.module.secret;

public class SoldierGrid : MemberBase {
	public Transform Obj_Revive;
	void Start() {
		UIEventListener.Get(Obj_Revive.gameObject).onClick = OnResurrectHandler;
	}
	void OnEnable() {
		Obj_Revive.gameObject.SetActive(false);
	}
	void OnDisable() {
	}
	public override void ChangeData(int heroId, HeroGridType heroGridType, int npcNum = 0) {
		base.ChangeData(heroId, heroGridType, npcNum);
	}
	private void OnResurrectHandler(GameObject go) {
		// The cost is stored as text and parsed here; int.Parse throws if it is not an integer.
		int needCount = int.Parse(CTable<int,OthersModel,OthersList>.Find(1574).value);
		if (NetData.mPlayerData.mDiamond >= needCount) {
			Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat("sy_base23", needCount), (alertBtnType) => {
				if (alertBtnType == AlertBtnType.Yes) {
					NpcResurrect();
				}
			});
		} else {
			// The message shows the shortfall; a cost of 50 with 30 diamonds shows 20.
			Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat("sy_base24", needCount - NetData.mPlayerData.mDiamond), GameAssistManager.DoAlertRechargeHandler, Locallanguage.GetFormat("bu_008"));
		}
	}
	private void NpcResurrect() {
		// The reply listener is added with each request, and the handler ignores replies for other
		// sites.
		Messenger<S2CSecretNpcResurrect>.AddListener(SecretMapChannel.Get("S2CSecretNpcResurrect"), OnSecretNpcResurrectHandler);
		C2SSecretNpcResurrect node = new C2SSecretNpcResurrect();
		node.npc_site = _HeroCore.npcIndex;
		Messenger<C2SSecretNpcResurrect>.Invoke(ClientNetEvent.C2SSecretNpcResurrect.ToString(), node);
		Debug.Log("请求士兵复活,npc_id：" + _HeroId + ",NpcNum:" + _HeroCore.npcIndex);
	}
	private void OnSecretNpcResurrectHandler(S2CSecretNpcResurrect msg) {
		if (msg.npc_site != _HeroCore.npcIndex) {
			return;
		}
		// The record's HP is set to 100, while the bar is filled from the hero's HpMax and anger
		// reset to 0.
		_SecretHero.HP = 100;
		_SecretHero.anger = 0;
		SetHpAndAnger(_HeroCore.attribute[AttributeType.HpMax], 0);
		Obj_Revive.gameObject.SetActive(_IsDead);
	}
	public override void UpdateStatus() {
		base.UpdateStatus();
		// The revive button follows the dead state after every status refresh.
		Obj_Revive.gameObject.SetActive(_IsDead);
	}
}
