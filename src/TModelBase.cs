/*
 * Base for event data components: GetInfo returns the stored info text unchanged, and Init does
 * nothing.
 */
using UnityEngine;
using System.Xml.Serialization;

public class TModelBase : MonoBehaviour
{
    [HideInInspector]
    public string info = string.Empty;
	
	public virtual string GetInfo()
	{
        return info;
	}

    public virtual void Init(string txData)
	{
		
	}
}
