/*
 * Holds an AnimationModel for a timeline event; Init parses the text and GetInfo re-serializes it
 * into info.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Text;


public class TAnimModel : TModelBase
{
    public AnimationModel data;
	
	
	public override string GetInfo()
    {
        info = data.GetString();
        return base.GetInfo();
    }
	
	public override void Init(string txData)
	{
        base.Init(txData);
		data 	= new AnimationModel(txData);
	}
}
