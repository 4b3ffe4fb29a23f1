/*
 * Event data component for FxModel: parsed from text in Init and written back to info by GetInfo.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Text;
public class TFxModel : TModelBase
{
    public FxModel data;
  
    public override string GetInfo()
    {
        info = data.GetString();
        return base.GetInfo();
    }
    
    public override void Init(string txData)
    {
        base.Init(txData);
        data    = new FxModel(txData);
    }
}
