/*
 * Internal three-stage sequence GO, ROTATE, BACK, numbered zero to two.
 */
using UnityEngine;

internal enum BLADE_FLY_STATUS
{
	GO,
	ROTATE,
	BACK,
}
