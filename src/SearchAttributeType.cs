/*
 * Two-member enum whose default value is None, with Percent as one.
 */
using UnityEngine;

public enum  SearchAttributeType
{
    None,
	Percent
}
