using UnityEngine;
using System.Xml.Serialization;

public class ToolsSkillTEST : MonoBehaviour 
{

	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

}
