/*
 * Renders one attribute row by mapping an attribute key such as "hp" to a localization key,
 * looking that up through Locallanguage.Get for the title, and writing the current value and the
 * enchant bonus into two labels.
 */
using System.Collections.Generic;
using UnityEngine;

public class FuMoAttribute : MonoBehaviour
{
    public UILabel title;
    public UILabel ago;
    public UILabel later;
    static Dictionary<string, int> jm;

    // name枚举+currentvalue
    public void ChangeData(string name, float itemvalue, float fumovalue)
    {
        string des = GetDescByProperties(name);
		
		//增加分隔符
		title.text = Locallanguage.Get(des) + ":";
		
        ago.text = itemvalue.ToString();
        later.text = "+" + fumovalue.ToString();
    }

   void OnEnable()
   {

   }

   /// <summary>
   /// Matching is exact and case-sensitive: "hpRecovery" gives "at_Hp_recovery", but "hprecovery"
   /// falls through to "DonotHave", which ChangeData then passes to Locallanguage.Get like any
   /// other key.
   /// </summary>
   string GetDescByProperties(string str)
    {
        switch (str)
        {
            case "power":
                return "at_Power";
            case "intelligence":
                return "at_Intelligence";
            case "agile":
                return "at_Agile";
            case "hp":
                return "at_Hp";
            case "attack":
                return "at_Attack";
            case "magic":
                return "at_Magic";
            case "armor":
                return "at_Armor";
            case "resistance":
                return "at_Resistance";
            case "physicalcrit":
                return "at_Physicalcrit";
            case "magiccrit":
                return "at_Magiccrit";
            case "hpRecovery":
                return "at_Hp_recovery";
            case "enRecovery":
                return "at_En_recovery";
            case "arPenetration":
                return "at_Ar_penetration";
            case "rePenetration":
                return "at_Re_penetration";
            case "hit":
                return "at_Hit";
            case "dodge":
                return "at_Dodge";
            case "blood":
                return "at_Blood";
            case "treatment":
                return "at_Treatment";
            case "enReduce":
                return "at_En_reduce";
        }
        return "DonotHave";
    }

    void Start()
    {       
    }

    void Update()
    {

    }
}
