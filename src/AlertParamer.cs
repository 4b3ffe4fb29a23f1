/*
 * Stores each constructor argument, in the given order, in the public paramers list.
 */
using System.Collections.Generic;

public class AlertParamer
{
	public List<object> paramers = new List<object>();
	
	public AlertParamer(params object[] args)
	{
		for (int i = 0; i < args.Length; i++)
		{
			paramers.Add(args[i]);
		}
	}
}
