/*
 * Represents one floor of the sky tower scene. Init places a row of enemy models, each with a head
 * info object. OpenAward parks the reward object on the floor, and SetChallenge attaches an effect
 * and tints every material under the floor. Models created here are tracked in list_Heros so that
 * Clear and Init can destroy them before a rebuild. The collider is toggled to decide whether the
 * floor can be tapped.
 */
using UnityEngine;
using System.Collections.Generic;
public class SkyTower : MonoBehaviour {
	public int id;
	public Transform tran;
	public Collider box;
	/// <summary>
	/// Assigned by TowerMove when it creates the floor's top UI. Init writes the title into it, so
	/// it must be set before Init runs.
	/// </summary>
	[HideInInspector]
	public TowerTopUI scriptUI;
	public GameObject obj_Reward;
	private List<GameObject> list_Heros = new List<GameObject>();
	
	private void Awake(){
		tran = transform;
		box = GetComponent(typeof(Collider)) as Collider;
	}
	
	private void OnEnable(){}
	public void Clear(){
		ClearModel();
	}
	public void SetColliderEnabled(bool isEnabled) {
		if (box != null)
		{
			box.enabled = isEnabled;
		}
	}
	/// <summary>
	/// Old models are destroyed first. Head i is attached to list_Heros[i], so each model creation
	/// has to succeed for the heads and models to line up.
	/// </summary>
	public void Init(List<HeroCore> _monsterList, int _floor, string _name, GameObject objHead){
		ClearModel ();
		scriptUI.lbl_Title.text = _name;
		for(int i = 0; i < _monsterList.Count; i++){
			AddModel(_monsterList[i].heroModel.prefab, i);

			GameObject go = Instantiate(objHead) as GameObject;
			go.transform.parent = list_Heros[i].transform;
			go.SetActive(true);
			go.transform.localPosition = new Vector3(0f, 0f, 1.1f);
			TowerHeadInfo script = go.GetComponent<TowerHeadInfo>();
			script.Init(_monsterList[i]);
		}
	}
	private void AddModel(int path, int id){
		AvatarBase _ModelBase = Singleton<ModelManager>.Instance.Create<AvatarBase>(path, transform.position);
		if(_ModelBase != null){
			_ModelBase.tran.parent = this.transform;
			_ModelBase.tran.localScale = new Vector3(1f, 1f, 1f);
			_ModelBase.tran.localEulerAngles = new Vector3(0f, 180f, 0f);
			// Models sit 1.8 units apart starting at -3.6: index 0 at -3.6, index 2 at 0 and index
			// 4 at 3.6, so five models are centered on the floor.
			_ModelBase.transform.localPosition = new Vector3(id * 1.8f - 3.6f, -1.95f, 3.2f);
			// The model turns toward the main camera, then its x and z angles are zeroed so it
			// only turns about the vertical axis.
			_ModelBase.transform.LookAt(Camera.main.transform);
			Vector3 eulerAngles = _ModelBase.transform.eulerAngles;
			eulerAngles.x = eulerAngles.z = 0;
			_ModelBase.transform.eulerAngles = eulerAngles;
			_ModelBase.DoAction(ACTION_NAME.ON_IDLE);
			list_Heros.Add(_ModelBase.gameObject);
			FXTools.Fixed(_ModelBase.gameObject);
		}
	}
	private void ClearModel(){
		for (int i = 0; i < list_Heros.Count; i++) {
			Destroy (list_Heros[i]);
		}
		list_Heros.Clear ();
	}
	/// <summary>
	/// Same effect as SetColliderEnabled(false); OpenBox below matches SetColliderEnabled(true).
	/// </summary>
	public void CloseBox() {
		if(box != null)
		{
			box.enabled = false;
		}
	}

	public void OpenBox() {
		if(box != null)
		{
			box.enabled = true;
		}
	}
	public void OpenAward(Transform tran) {
		tran.parent = this.tran;
		// The award uses the same local height and depth as the hero row, and the floor's collider
		// is switched off.
		tran.localPosition = new Vector3(0, -1.95f, 3.2f);
		if(box != null) {
			box.enabled = false;
		}
	}

	public void SetChallenge(){
		// Attaches effect 3003 to this floor. Renderer.materials returns per-renderer instances,
		// so the tint applies only to this floor's children.
		FXBase fx = Singleton<FXmanager>.Instance.GetFx (3003);
		fx.tran.SetParent (tran);
		fx.tran.localPosition = new Vector3 (0f, 0.08f, 8.07f);
		Renderer[] renders = gameObject.GetComponentsInChildren<Renderer> ();
		for (int i = 0; i < renders.Length; i++) {
			Material[] mats = renders [i].materials;
			if(mats != null){
				int length = mats.Length;
				for(int j = 0; j < length; j++){
					mats[j].color = ColorDefault.c_Tower;
				}
			}
		}
	}
}
