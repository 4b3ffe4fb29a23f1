/*
 * Shows one formation slot, either as an empty background or as a hero box with health and energy
 * bars. ChangeData takes an optional secret hero and builds a HeroCore from either a cloned player
 * hero or monster data. InitUI then scales the bars from the hero's HP and anger. Clicking the
 * hero box sends a formation request for that hero and then raises OnFormationDownHandler with the
 * hero's type.
 */
using UnityEngine;
using game.module.battle;
using System.Linq;

public class FormationMember : MonoBehaviour
{
    public Callback<HeroGridType> OnFormationDownHandler;

    public Transform Obj_NullBg;
    public Transform Obj_Bar;
    public UISprite hpBar;
    public UISprite energyBar;

    private HeroCore _HeroCore;
    private HeroBox _HeroBox;
    private game.module.secret.SecretHero _secretHero;

    public void ChangeData(game.module.secret.SecretHero secretHero = null)
    {
        _secretHero = secretHero;

        // Bars are zeroed first so a slot that becomes empty or gets a new hero never shows the
        // previous values.
        hpBar.transform.localScale = Vector3.zero;
        energyBar.transform.localScale = Vector3.zero;

        // One HeroBox is created on first use and reused by later calls.
        if (_HeroBox == null)
        {
            _HeroBox = Singleton<HudManager>.Instance.CreateHeroBox(transform, Vector3.zero, false);
        }

        _HeroBox.OnClickHandler = OnHeroBoxClickHandler;
    
        if (_secretHero == null)
        {
            Obj_NullBg.gameObject.SetActive(true);
            _HeroBox.gameObject.SetActive(false);
            Obj_Bar.gameObject.SetActive(false);
            return;
        }
        else
        {
            // Type 1 clones a player hero from PlayerCore; any other value builds a monster whose
            // soldier id comes from SecretFormationCore.
            if (_secretHero.hero_type == 1)
            {
                _HeroCore = Singleton<PlayerCore>.Instance.CloneHero(_secretHero.hero_id);
            }
            else
            {
                _HeroCore = new HeroCore();
                _HeroCore.InitMonsterData(Singleton<SecretFormationCore>.Instance.GetSoldierId(_secretHero.hero_id));
                _HeroCore.npcIndex = _secretHero.hero_id;
            }

            Obj_Bar.gameObject.SetActive(true);
            _HeroBox.gameObject.SetActive(true);
            Obj_NullBg.gameObject.SetActive(false);
            InitUI();
        }
    }

    private void InitUI()
    {
        _HeroBox.ChangeData(_HeroCore, (HeroGridType)_secretHero.hero_type);
        // HP is read as a percentage: HP 50 gives a bar scale of 0.5.
        float hp = _secretHero.HP / 100f;
        float energy = _secretHero.anger / Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.energy_limit);

        hpBar.transform.localScale = new Vector3(hp, 1, 1);
        // Energy is capped at 1: anger 150 with a limit of 100 gives 1.5, drawn as 1.
        energyBar.transform.localScale = new Vector3(Mathf.Min(energy, 1f), 1, 1);
    }

    private void OnHeroBoxClickHandler(HeroBox heroBox)
    {
        Singleton<SecretFormationCore>.Instance.SendC2SSecretFormation(1, _HeroCore, _secretHero.hero_type, _secretHero.HP, _secretHero.anger);

        if (OnFormationDownHandler != null)
        {
            OnFormationDownHandler((HeroGridType)_secretHero.hero_type);
        }
    }

    /// <summary>
    /// Needs an earlier ChangeData call with a non-null hero; before that _HeroCore is null.
    /// </summary>
    public float Fighting
    {
        get
        {
            return _HeroCore.mFighting;
        }
    }
}
