/*
 * Event data component for ACTModel: Init parses the event text into data, and GetInfo writes data
 * back into info.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Text;

public class TActionModel :TModelBase
{
    public ACTModel data;
    
    public override string GetInfo()
    {
        info = data.GetString();
        return base.GetInfo();
    }

    public override void Init(string txData)
    {
        base.Init(txData);
        data    = new ACTModel(txData);
    }
}
