/*
 * Looks up the bone type's name in the bone table and returns the first transform with that name
 * under tranRoot, root included, or null.
 */
using UnityEngine;

public class BoneCore : Singleton<BoneCore>
{
    public Transform GetTran(BoneType boneType, Transform tranRoot)
    {
        string boneName = CTable<int, BoneModel, BoneList>.Find((int)boneType).name;
		
		Transform[] tranList = tranRoot.GetComponentsInChildren<Transform>();
		
		for (int i = 0; i < tranList.Length; i++)
		{
			if (tranList[i].name == boneName)
			{
				return tranList[i];
			}
		}
		return null;
    }
}
