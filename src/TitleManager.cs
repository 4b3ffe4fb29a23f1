/*
 * Clones the objLobbyTitle template under the template's parent and places the clone at a given
 * transform's position with that transform's scale times 3.3664. It then fills the clone with
 * either the raw part name or the full SetInfo.
 */
using UnityEngine;

public class TitleManager : SingletonUnity<TitleManager>
{
    public GameObject objLobbyTitle;

    public bool isTest = true;
    public void Set(PartType _part,Transform tran)
    {
        GameObject go = Instantiate(objLobbyTitle) as GameObject;
        go.SetActive(true);
        go.transform.parent =objLobbyTitle.transform.parent;
        go.transform.localEulerAngles=Vector3.zero;
        go.transform.localScale = tran.localScale * 3.3664f;
		go.transform.position = tran.position;
		if(go != null)
		{
			LobbyTitle lit = go.GetComponent<LobbyTitle> ();
            // isTest defaults to true, so unless it is changed in the inspector the clone shows
            // only the plain enum name.
            if (isTest)
            {
                lit.TSetInfo(_part);
            }
            else
            {
                lit.SetInfo(_part);
            }
		}
    }
}
