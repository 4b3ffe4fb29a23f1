/*
 * Button form of an unlock entry. After the base class has parsed the module into a PartType, it
 * picks a localized caption for that part. It then writes the same caption and the module name,
 * used as a sprite name, to both the locked and the unlocked visuals, and gives each label its own
 * vertical gradient.
 */
using UnityEngine;

public class FuncBtnUnLock : FuncUnLock
{
    public UISprite Spr_IconLock;
    public UILabel Lab_NameLock;

    public UISprite Spr_IconUnLock;
    public UILabel Lab_NameUnLock;

    protected override void OnEnable()
    {             
        base.OnEnable();
    }

    private void Start()
    {
        CFTools.SetGray(Spr_IconLock.gameObject, false);
    }

    public override void ChangeData(string module, bool isLast)
    {
        // The base call must come first because the switch below reads the _PartType it sets.
        base.ChangeData(module, isLast);
        string funcName = string.Empty;
        // Part types with no case here, including NULL from a failed parse, leave the caption
        // empty.
        switch (_PartType)
        { 
            case PartType.HeroTavern:
                funcName = Locallanguage.Get("bu_100");
                break;
            case PartType.HeroAssist:
                funcName = Locallanguage.Get("bu_106");
                break;
            case PartType.Enhance:
                funcName = Locallanguage.Get("bu_101");
                break;
            case PartType.Bag:
                funcName = Locallanguage.Get("bu_102");
                break;
            case PartType.Shop:
                funcName = Locallanguage.Get("bu_103");
                break;
            case PartType.Task:
                funcName = Locallanguage.Get("bu_104");
                break;
            case PartType.Setting:
                funcName = Locallanguage.Get("bu_105");
                break;
        }
        Lab_NameLock.text = funcName;
        // The module string is used directly as the sprite name, so the atlas must hold a sprite
        // named exactly like the module. MakePixelPerfect then resizes the widget to that sprite's
        // size.
        Spr_IconLock.spriteName = module;
        Spr_IconLock.MakePixelPerfect();

        Lab_NameUnLock.text = funcName;
        Spr_IconUnLock.spriteName = module;
        Spr_IconUnLock.MakePixelPerfect();

        // Both labels fade from white at the top to grey at the bottom for the locked state, or to
        // a pale blue for the unlocked state.
        Lab_NameLock.applyGradient = true;
        Lab_NameLock.gradientTop = new Color(1f, 1f, 1f, 1);
        Lab_NameLock.gradientBottom = new Color(0.76862746f, 0.76862746f, 0.76862746f, 1f);
        Lab_NameUnLock.applyGradient = true;
        Lab_NameUnLock.gradientTop = new Color(1f, 1f, 1f, 1);
        Lab_NameUnLock.gradientBottom = new Color(0.66666669f, 0.92941177f, 0.98039216f, 1f);
    }
}
