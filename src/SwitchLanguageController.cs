/*
 * Runs a collapsible language picker: Init shows the current flag, binds one item view per
 * language, and makes both the current-language button and the unfold region toggle the list.
 * Picking a language sets it, collapses the list and refreshes the flag; an open list also
 * collapses itself after seven seconds.
 */
using UnityEngine;
using System.Collections;

public class SwitchLanguageController : MonoBehaviour
{
    public UIButton button_CurrentLanguage;
    public UISprite sprite_CurrentLanguageIcon;
    public UILabel label_CurrentLanguage;
    public SwitchLanguageItemView[] switchLanguageItemViews;
    public UIButton button_LanguageUnfoldTriggeredRegion;
    public UIPlayTween contractStretchUIPlayTween;
    public bool isOpen = false;


    public void Init()
    {
        SetUI();

        // Item i is bound to LanguageType i, so switchLanguageItemViews needs at least
        // languageTypes.Length entries in enum order.
        for (int i = 0; i < Locallanguage.languageTypes.Length; i++)
        {
            switchLanguageItemViews[i].Init((LanguageType)i,
             SwitchLanguageItemOnClickHandler);
        }

        EventDelegate.Add(button_CurrentLanguage.onClick, Button_CurrentLanguageOnClickHandler);

        EventDelegate.Add(button_LanguageUnfoldTriggeredRegion.onClick, Button_CurrentLanguageOnClickHandler);
    }

    private void Button_CurrentLanguageOnClickHandler()
    {
        if (isOpen)
        {
            Close();
        }
        else
        {
            Show();
        }
    }

    void SwitchLanguageItemOnClickHandler(LanguageType languageType)
    {
        Locallanguage.SetLanguage (languageType);

        button_LanguageUnfoldTriggeredRegion.gameObject.SetActive(false);

        Close();

        SetUI ();
    }

    void Show()
    {
        button_LanguageUnfoldTriggeredRegion.gameObject.SetActive(true);
        contractStretchUIPlayTween.Play(true);
        isOpen = true;

        // Started by name so Close can cancel the auto-collapse with StopCoroutine.
        StartCoroutine("DelayClose");
    }

    IEnumerator DelayClose()
    {
        yield return new WaitForSeconds(7f);
        Close();
    }

    void Close()
    {
        StopCoroutine("DelayClose");
        button_LanguageUnfoldTriggeredRegion.gameObject.SetActive(false);
        contractStretchUIPlayTween.Play(false);
        isOpen = false;
    }

    void SetUI()
    {
        // The sprite name is the enum name plus FlagIcon, e.g. English gives EnglishFlagIcon.
        sprite_CurrentLanguageIcon.spriteName = Locallanguage.languageType + "FlagIcon";
    }


}
