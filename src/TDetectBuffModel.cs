/*
 * Wraps a DetectBuffModel for an event: Init builds it from the event text, and GetInfo copies its
 * string form into info.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Text;

public class TDetectBuffModel : TModelBase 
{
    public DetectBuffModel data;
    
    
    public override string GetInfo()
    {
        info = data.GetString();
        return base.GetInfo();
    }
    
    public override void Init(string txData)
    {
        base.Init(txData);
        data    = new DetectBuffModel(txData);
    }
}
