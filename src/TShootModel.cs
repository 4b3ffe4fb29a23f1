/*
 * Event data component for ShootModel: Init parses and logs the data, and GetInfo serializes it
 * back into info.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Text;

public class TShootModel :TModelBase
{
    public ShootModel data;

   
    public override string GetInfo()
    {
        info = data.GetString();
        return base.GetInfo();
    }

    public override void Init(string txData)
    {
        base.Init(txData);
        data = new ShootModel(txData);
        Debug.Log("data:" + data);
    }
}
