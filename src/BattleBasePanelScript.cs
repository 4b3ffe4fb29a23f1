/*
 * Shows floating combat text over units on this panel: heal and damage numbers, critical numbers,
 * energy gains and a localized multiplier tip. Each method spawns a prefab through
 * HudManager.CreateOrc under this panel, lifts the world position by a fixed height, projects it
 * through the UI camera and writes the label text. Except for the energy popup, each then shifts
 * the prefab's TweenPosition endpoints by the spawn's local position, so the configured motion
 * plays around the projected point.
 */
using System;
using UnityEngine;

public class BattleBasePanelScript : BasePanelScript
{
    public BattleBasePanelScript()
    {
    }

    /// <summary>
    /// Heal numbers (isAdd true) use the hpAddTxt prefab with a leading plus; damage numbers use
    /// hpReduceTxt and show the bare value.
    /// </summary>
    public void showUiNumber(int _number, Vector3 _position, bool isAdd = false)
    {
        GameObject obj = null;
        string concatStr = string.Empty;
        if(isAdd)
        {
            obj = HudManager.Instance.CreateOrc("ui/hpAddTxt",transform);
            concatStr = "+" + _number;
        }
        else
        {
            obj = HudManager.Instance.CreateOrc("ui/hpReduceTxt",transform);
            concatStr = string.Empty + _number;
        }
        Vector3 pos = UiTools.WorldPositionTo2DCameraPosition(UIManager.mInstance.uiCamera.camera, _position + Vector3.up * 2.1f);
        // Position must be set before localPosition is read below, or the tween offsets would be
        // based on the prefab's spawn point instead of the unit.
        obj.transform.position = pos;
        obj.transform.localScale = Vector3.zero;
        obj.GetComponent<UILabel>().text = concatStr;
        obj.SetActive(true);

        TweenPosition tp = obj.GetComponent<TweenPosition>();
        // The tween endpoints act as offsets: for a spawn at local (100, 50) and a prefab tween
        // from (0, 0) to (0, 60), the text moves from (100, 50) to (100, 110).
        tp.from = tp.from + obj.transform.localPosition;
        tp.to = tp.to + obj.transform.localPosition;

        if(!isAdd)
        {
            // Only damage numbers get a random end offset of up to 70 units either way, which
            // spreads successive hits apart horizontally.
            float rand = UnityEngine.Random.Range(-70f,70f);
            tp.to = tp.to + new Vector3(rand,0f,0f);
        }
    }
    
    public void showUiCrit(int _number, Vector3 _position, bool isAdd = false)
    {
        GameObject obj = null;
        string concatStr = string.Empty;

        // Crit numbers always carry a plus and sit a little higher, 2.2 units above the unit.
        obj = HudManager.Instance.CreateOrc("ui/hpCritTxt",transform);
        concatStr = "+" + _number;

        Vector3 pos = UiTools.WorldPositionTo2DCameraPosition(UIManager.mInstance.uiCamera.camera, _position + Vector3.up * 2.2f);
        obj.transform.position = pos;
        obj.transform.localScale = Vector3.zero;
        obj.GetComponent<UILabel>().text = concatStr;
        obj.SetActive(true);
        
        TweenPosition tp = obj.GetComponent<TweenPosition>();
        tp.from = tp.from + obj.transform.localPosition;
        tp.to = tp.to + obj.transform.localPosition;
    }

    public void showUiEnergy(int addEnergyCount, Vector3 heroPosition)
    {
        GameObject energyChangeGo = HudManager.Instance.CreateOrc("ui/addEnergy", transform);
        Vector3 pos = UiTools.WorldPositionTo2DCameraPosition(UIManager.mInstance.uiCamera.camera, heroPosition + Vector3.up * 2f);
        energyChangeGo.transform.position = pos;
        energyChangeGo.transform.localScale = Vector3.one;
        // The text lives on a child named Label; this popup gets full scale and no tween offset.
        energyChangeGo.transform.Find("Label").gameObject.GetComponent<UILabel>().text = "+" + addEnergyCount;
    }

    public void showBattleTipFont(int rate , Vector3 _position)
    {
        GameObject go = HudManager.Instance.CreateOrc("ui/BattleTipFont" ,transform);
        Vector3 pos = UiTools.WorldPositionTo2DCameraPosition(UIManager.mInstance.uiCamera.camera , _position + Vector3.up * 1.8f);
        go.transform.position = pos;
        go.transform.localScale = Vector3.zero;
        // The localized text is followed by " X " and the rate, so rate 3 shows the text then " X
        // 3".
        go.GetComponent<UILabel>().text = Locallanguage.Get("ui_030")+" X " + rate;
        go.SetActive(true);
        
        TweenPosition tp = go.GetComponent<TweenPosition>();
        tp.from = tp.from + go.transform.localPosition;
        tp.to = tp.to + go.transform.localPosition;
    }
}
