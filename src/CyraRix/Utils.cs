/*
 * Picks a list element using the integer Random.Range, whose upper bound is exclusive, or returns
 * default(T) for a null or empty list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyraRix
{
	public static class Utils
	{
		public static T PickRandomItem<T>(IList<T> list)
		{
			if (list != null && list.Count > 0) {
				int r = UnityEngine.Random.Range (0, list.Count);
				
				return list[r];
			}
			return default(T);
		}
	}
}
