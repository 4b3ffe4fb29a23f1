/*
 * One selectable hero in the formation grid. It builds the hero from the player's data, applies
 * the hp and energy left from earlier tower fights, and grays itself when the hero is below level
 * 20, dead or already placed. A click flips a local flag and reports the hero through
 * OnFormationUpdateHandler, and the shown selection is set later when the panel calls SetSlected.
 * DefaultClick reports the hero the same way for an automatic pick.
 */
using UnityEngine;
using game.module.battle;

public class TowerHeroGrid : MonoBehaviour
{
	public UISprite Spr_Selected;
	public UISprite Spr_Dead;
	/// <summary>
	/// Set once by the panel when the grid is created.
	/// </summary>
	public Callback<HeroCore, bool> OnFormationUpdateHandler;
	
	private HeroBox _HeroBox;
	
	private HeroCore _HeroCore;
	private int _HeroId;
	private bool _IsSelected;
	private bool _IsDead;
	/// <summary>
	/// True when the hero is below level 20; such a grid can't be selected.
	/// </summary>
	private bool _LvLimit;
	
	/// <summary>
	/// True only for heroes at level 20 or more that are alive; the panel counts these.
	/// </summary>
	private bool _IsActive;

	#region 属性
	public int HeroId {
		get {
			return _HeroId;
		}
	}

	public bool IsActive {
		get {
			return _IsActive;
		}
	}
	#endregion

	#region 开关事件
	void OnEnable()
	{
		// Resets the dead mark and selection each time a pooled grid is shown again.
		Spr_Dead.gameObject.SetActive(false);
		SetSlected (false);
	}
	
	void OnDisable()
	{
	}
	#endregion

	/// <summary>
	/// 改变数据
	/// </summary>
	/// <param name="heroId"></param>
	public void ChangeData (int heroId)
	{
		//英雄相关数据
		this._HeroId = heroId;
		this._HeroCore = Singleton<PlayerCore>.Instance.CloneHero(heroId);
		this._LvLimit = (_HeroCore.mLevel < 20 ? true : false);
		// The HeroBox is created once per grid and reused for later heroes.
		if (_HeroBox == null) {
			_HeroBox = Singleton<HudManager>.Instance.CreateHeroBox(transform, Vector3.zero, false);
		}

		_HeroBox.ChangeData (_HeroCore, HeroGridType.Hero);
		_HeroBox.SetShow (true, true, true, true);
		_HeroBox.OnClickHandler = OnClickHandler;
		_HeroBox.SetDeadIcon (false);

		// UpdateStatus runs before SetSlected so the dead flag is known; SetSlected ignores dead
		// or locked grids.
		UpdateStatus ();

		SetSlected (Singleton<TowerMapCore> .Instance.GetExistInFormation (_HeroId));

		_IsActive = (_LvLimit || _IsDead == true ? false : true);
	}
	
	/// <summary>
	/// 设置被选中状态
	/// </summary>
	/// <param name="isSelected"></param>
	public void SetSlected (bool isSelected)
	{
		// Dead or locked grids keep their current look and flag.
		if (_IsDead || _LvLimit)
			return;
		this._IsSelected = isSelected;
		Spr_Selected.gameObject.SetActive (this._IsSelected);
		
		// Placed heroes are shown gray.
		SetEnable (!_IsSelected);
	}
	
	/// <summary>
	/// 更新英雄状态
	/// </summary>
	public void UpdateStatus ()
	{
		// A locked grid stays gray and skips the saved hp lookup.
		SetEnable (!_LvLimit);
		if (_LvLimit)
			return;
		IOHeroCost ioHeroCost = Singleton<TowerMapCore> .Instance.GetIOHeroCost (_HeroId);
		if (ioHeroCost != null) {
			// left_hp is per mille of max hp: 500 with HpMax 2000 gives hp 1000.
			float hp = ioHeroCost.left_hp * _HeroCore.attribute[AttributeType.HpMax] / 1000;
			SetHpAndAnger (hp, ioHeroCost.left_energy);
		} else {
			// With no saved record the hero starts at full hp and zero energy.
			SetHpAndAnger (_HeroCore.attribute[AttributeType.HpMax], 0);
		}
	}
	
	/// <summary>
	/// 当英雄状态被改变时调用
	/// </summary>
	/// <param name="heroBox"></param>
	void OnClickHandler(HeroBox heroBox)
	{
		if(this._LvLimit)
		{
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("2106"));
			return;
		}
		if (_IsDead)
			return;
		// Only the flag flips here; the selected sprite changes when the panel calls SetSlected.
		_IsSelected = !_IsSelected;

		if (OnFormationUpdateHandler != null)
		{
			OnFormationUpdateHandler (_HeroCore, _IsSelected);
		}
	}

	/// <summary>
	/// 开启游戏时，英雄上阵
	/// </summary>
	/// <param name="heroid"></param>
	public void DefaultClick(int heroid)
	{
		if (_IsDead) return;
		if(_HeroCore != null)
		{
			// Acts only when the id equals this hero's model id.
			if(heroid != _HeroCore.heroModel.id) return;
		}
		else
		{
			return;
		}
		_IsSelected = true;
		
		if (OnFormationUpdateHandler != null)
		{
			OnFormationUpdateHandler (_HeroCore, _IsSelected);
		}
	}
	
	/// <summary>
	/// 设置血量和怒气
	/// </summary>
	/// <param name="hp"></param>
	/// <param name="anger"></param>
	void SetHpAndAnger(float hp, float anger)
	{
		_HeroCore.attribute [AttributeType.Hp] = hp;
		_HeroCore.attribute [AttributeType.Energy] = anger;
		float hpRatio = hp / _HeroCore.attribute [AttributeType.HpMax];
		// The energy fill is measured against the configured energy_limit.
		float angerRatio = anger / Singleton<OtherCore> .Instance.GetFloat (OtherRatioType.energy_limit);
		_HeroBox.SetHpRatio = hpRatio;
		_HeroBox.SetAngerRatio = angerRatio;
		// Hp of zero or less marks the hero dead.
		SetDead(hp <= 0);
	}
	
	/// <summary>
	/// 设置死亡状态
	/// </summary>
	/// <param name="isDead"></param>
	void SetDead (bool isDead)
	{
		this._IsDead = isDead;
		Spr_Dead.gameObject.SetActive (this._IsDead);
		_HeroBox.SetBoxCollider(!_IsDead);
		if (_IsDead) {
			_HeroBox.SetHpRatio = 0;
			_HeroBox.SetAngerRatio = 0;
			PictureGrayOrBright.Gray (_HeroBox.gameObject);
		} else if(!_IsDead && !_IsSelected){
			PictureGrayOrBright.Normal (_HeroBox.gameObject);
		}
	}
	
	/// <summary>
	/// 设置可用状态
	/// </summary>
	/// <param name="isEnable"></param>
	void SetEnable (bool isEnable)
	{
		if (_HeroBox == null)
			return;
		if (isEnable) {
			PictureGrayOrBright.Normal (_HeroBox.gameObject);
		} else {
			PictureGrayOrBright.Gray (_HeroBox.gameObject);
		}
	}
}
