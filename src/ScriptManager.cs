/*
 * Keeps one registered script per pair of skill id and avatar id. Play reuses the script held for
 * that pair, or loads one by the name found in the effect table, then calls Init on it. Scripts
 * unregister themselves through Remove(id, avatarid) from ScriptBase.Remove.
 */
using System.Collections.Generic;
using UnityEngine;
public class ScriptManager : Singleton<ScriptManager>
{
	Dictionary<string,ScriptBase> scriptdic=new Dictionary<string,ScriptBase>();
	public ScriptManager ()
	{
	}
	public void Play(ScriptModel _script){
		// Key is the two ids joined as text with a separator, so each pair gets its own entry.
		string _id=_script.id.ToString()+"_"+_script.avatarId.ToString();
		ScriptBase script=null;
		if(scriptdic.ContainsKey(_id)){
			script=scriptdic[_id];
		}else{
			script=FxLoader.Instance.Load<ScriptBase>(CTable<int,EffectModel,EffectList>.Find(_script.id).name);
			if(script!=null){
				scriptdic.Add(_id,script);
			}
		}
		if(script!=null){
			script.Init(_script);
		}
	}
	public void Remove(int id,int avatarid){
		string _id=id.ToString()+"_"+avatarid.ToString();
		if(scriptdic.ContainsKey(_id)){
			scriptdic.Remove(_id);
		}
	}
	public void Remove(int avatarid){
		// Keys are collected first, because each script's Remove deletes its own entry and would
		// break the enumeration.
		List<string> keylist=new List<string>();
		foreach(KeyValuePair<string,ScriptBase> keypair in scriptdic){
			if(keypair.Value.avatarid==avatarid){
				keylist.Add(keypair.Key);
			}
		}
		for (int i=0;i<keylist.Count;i++){
			string _id=keylist[i];
			scriptdic[_id].Remove();
		}
	}
	public void Clear(){
		// Copies the values for the same reason before removing each script.
		List<ScriptBase> scriptsList=new List<ScriptBase>(scriptdic.Values);
		if(scriptsList.Count>0){
			for (int i=0;i<scriptsList.Count;i++){
				scriptsList[i].Remove();
			}
		}
	}
}
