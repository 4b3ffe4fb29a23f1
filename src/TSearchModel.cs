/*
 * Event data component for SearchModel: Init parses the text, and GetInfo writes the parsed data
 * back into info.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Text;


public class TSearchModel : TModelBase
{
    public SearchModel data;

    public override string GetInfo()
    {
        info = data.GetString();
        return base.GetInfo();
    }

    public override void Init(string txData)
    {
        base.Init(txData);
        data = new SearchModel(txData);
    }
}
