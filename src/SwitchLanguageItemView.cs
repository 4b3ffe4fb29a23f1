/*
 * One entry in the language list: Init stores its language, sets the flag sprite and localized
 * name, and on click passes that language to the supplied handler.
 */
using UnityEngine;
using System;

public class SwitchLanguageItemView : MonoBehaviour
{

    public UIButton button_Language;
    public UISprite sprite_LanguageIcon;
    public UILabel label_Language;

    LanguageType languageType;

    public Action<LanguageType> button_LanguageOnClickEvent;

    public void Init(LanguageType languageType
        , Action<LanguageType> button_LanguageOnClickHandler
        )
    {
        this.languageType = languageType;

        sprite_LanguageIcon.spriteName = languageType + "FlagIcon";

        OnLocalize();
        button_LanguageOnClickEvent = button_LanguageOnClickHandler;

        EventDelegate.Add(button_Language.onClick, Button_LanguageOnClickHandler);
    }

    void Button_LanguageOnClickHandler()
    {
        button_LanguageOnClickEvent(languageType);
    }

    void OnLocalize()
    {
        // The language's entry in languageTypes serves as the localization key for its own name.
        label_Language.text = Locallanguage.Get(Locallanguage.languageTypes[(int)languageType]);
    }
}
