/*
 * Internal three-valued setting: Auto, alongside explicit True and False choices.
 */
using UnityEngine;
internal enum ActivedType
{
	Auto,
	True,
	False
}
