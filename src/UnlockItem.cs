using UnityEngine;
using System.Collections.Generic;
using game.module.equip;

/// <summary>
/// One locked rune slot in the unlock panel. A click unlocks the slot with rune hammers: the n-th
/// slot to open costs the n-th count of config 1710 ("1-2-3"); with enough hammers the unlock is
/// asked of the server (RuneContent shows the answer), otherwise the panel's buy count is set to the
/// hammers missing.
/// </summary>
public class UnlockItem : MonoBehaviour
{
    public const int RUNE_HAMMER_ID = 11170001;

    public UILabel spr_text;

    /// <summary>
    /// The hero whose slot this is.
    /// </summary>
    public int temple_id;
    /// <summary>
    /// The slot: 3, 4 or 5.
    /// </summary>
    public int pos;
    /// <summary>
    /// The hero's slots already open.
    /// </summary>
    public List<int> runeOpenList = new List<int>();

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnClickHandler;
    }

    /// <summary>
    /// The hammers this unlock takes.
    /// </summary>
    public int NeedHammers
    {
        get
        {
            List<int> counts = CFTools.AddIntList(CTable<int, OthersModel, OthersList>.Find(1710).value, '-');
            int opened = runeOpenList != null ? runeOpenList.Count : 0;
            if (counts.Count == 0) return 0;
            return counts[Mathf.Min(opened, counts.Count - 1)];
        }
    }

    void OnClickHandler(GameObject go)
    {
        int have = 0;
        if (NetData.mPlayerData.itemMap.ContainsKey(RUNE_HAMMER_ID))
        {
            have = NetData.mPlayerData.itemMap[RUNE_HAMMER_ID].count;
        }
        int need = NeedHammers;
        if (have < need)
        {
            UnlockPanel panel = NGUITools.FindInParents<UnlockPanel>(gameObject);
            if (panel != null)
            {
                panel.m_pInput.value = (need - have).ToString();
                panel.InputOnChange();
            }
            return;
        }
        C2SUnlockRune msg = new C2SUnlockRune();
        msg.hero_id = temple_id;
        msg.position = pos;
        Messenger<C2SUnlockRune>.Invoke(ClientNetEvent.C2SUnlockRune.ToString(), msg);
    }
}
