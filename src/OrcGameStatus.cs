/*
 * Declares a singleton whose Init method does nothing.
 */
using UnityEngine;

public class OrcGameStatus : Singleton<OrcGameStatus> {

	public void Init(){
	}
}
