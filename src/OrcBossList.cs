/*
 * Declares the serializable OrcBossList container of OrcBossModel rows, with no lookup table.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class OrcBossList : AssetList<OrcBossModel>
{
	public OrcBossList()
	{
		
	}
}
#pragma warning restore 1591
