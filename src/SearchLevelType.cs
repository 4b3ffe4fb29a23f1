/*
 * Enum with None as default zero, then Max as one and Min as two.
 */
using UnityEngine;

public enum SearchLevelType
{
    None,
	Max,
	Min
}
