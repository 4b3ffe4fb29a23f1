/*
 * Event data component for PassiveSkillModel: Init parses the event text into data and GetInfo
 * writes its string form into info.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Text;


public class TPassiveSkillModel : TModelBase 
{
    public PassiveSkillModel data;
    
   
    public override string GetInfo()
    {
        info = data.GetString();
        return base.GetInfo();
    }
    
    public override void Init(string txData)
    {
        base.Init(txData);
        data    = new PassiveSkillModel(txData);
    }
}
