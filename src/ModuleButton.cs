/*
 * Turns a 3D model in the lobby into a button that opens the part named by partype. Init puts it
 * on the 3D UI layer, picks the material whose "_RimMutiply" highlight is changed on hover and
 * restored on leave, registers its title icon and sets its lobby name. Outside a 3D guide, clicks
 * play a sound and navigate. During a guide, only the button the current guide step expects
 * responds.
 */
using UnityEngine;
/// <summary>
/// 三维模型按钮
/// </summary>
public class ModuleButton : CButtonBase
{
    public int id;
    public PartType partype;
    public Transform IconPos;

    Material material;
    public SkinnedMeshRenderer skinnered;
    float defaultRimMutiply;
    public override void Init()
    {
        base.Init();
        gameObject.layer = LayerMask.NameToLayer(LayerString.ThreeDUI);
        if (skinnered != null)
        {
            // Renderer.material returns a per-renderer instance, so the rim changes affect only
            // this button.
            material = skinnered.renderer.material;
        }
        else
        {
            material = renderer.material;
        }
        JudageLock();
        if (IconPos!= null && SingletonUnity<TitleManager>.Instance!=null)
        {
            SingletonUnity<TitleManager>.Instance.Set(partype, IconPos);
        }
        // The default is read after the material is chosen, and OnOver and the guided click
        // restore it.
        defaultRimMutiply = material.GetFloat("_RimMutiply");

        Singleton<NameManager>.Instance.SetLobbyName(this.gameObject,partype);
    }

    public void JudageLock()
    {        
    }

    public override void OnHover()
    {
        base.OnHover();
        material.SetFloat("_RimMutiply", 2);
    }
    public override void OnOver()
    {
        base.OnOver();
        material.SetFloat("_RimMutiply", defaultRimMutiply);
    }

    public override void OnClick()
    {
        base.OnClick();
        // While a 3D guide is active, a button without BtnGuide3D ignores clicks.
        if (Singleton<ModuleGuideManager>.Instance.isExsit3DGuide() )
        {
            BtnGuide3D btn = this.gameObject.GetComponent<BtnGuide3D>();
            if (btn == null)
            {
                return;
            }
            // Only the button whose BtnGuide3D id matches the current guide step goes on to
            // navigate and report the guide click.
            if (Singleton<ModuleGuideManager>.Instance.is3DGuide(btn.id))
            {
                if (partype != PartType.NULL)
                {
                    Singleton<BacktrackManager>.Instance.ClearStack(PartType.NULL);
                    if (partype == PartType.Shop)
                    {
                        // Shop opens on its Variety tab and Quartermaster on its Arena tab. Every
                        // other part opens with default arguments.
                        Singleton<GameStatus>.Instance.Go(PartType.Shop, ShopTabType.Variety, false);
                    }
                    else if (partype == PartType.Quartermaster)
                    {
                        Singleton<GameStatus>.Instance.Go(PartType.Quartermaster, ShopTabType.Arena, false);
                    }
                    else
                    {
                        Singleton<GameStatus>.Instance.Go(partype);
                    }
                    
					Singleton<ModuleGuideManager>.Instance.JudgeClick3dBtn(this.gameObject);
                    SingletonUnity<GuideCamera>.Instance.OnGuideOver();
                }
                
                if (btn != null)
                {
                    material.SetFloat("_RimMutiply", defaultRimMutiply);
                }
            }
        }
        else
        {
            if (partype != PartType.NULL)
            {
                // The sound clip is looked up by the part type's name, and it plays only outside
                // the guide.
                SoundManager.Instance.Play(partype.ToString());
                Singleton<BacktrackManager>.Instance.ClearStack(PartType.NULL);

                if (partype == PartType.Shop)
                {
                    Singleton<GameStatus>.Instance.Go(PartType.Shop, ShopTabType.Variety, false);
                }
                else if (partype == PartType.Quartermaster)
                {
                    Singleton<GameStatus>.Instance.Go(PartType.Quartermaster, ShopTabType.Arena, false);
                }
                else
                {
                    Singleton<GameStatus>.Instance.Go(partype);
                }
            }
        }

    }
}
