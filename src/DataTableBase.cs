/*
 * Wraps an int-keyed dictionary that stays null until something assigns it.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataTableBase<T>
{
	public Dictionary<int, T> table;
}
