/*
 * Empty serializable base class with only a parameterless constructor.
 */
using System;
using UnityEngine;

[Serializable]
public class CTableBase
{
	public CTableBase(){}
}
