/*
 * An empty class with only a no-argument constructor.
 */
using UnityEngine;

public class StageGamePlay 
{
	public StageGamePlay() {

	}

}
