/*
 * Holds a float range, swapping the arguments so min never exceeds max.
 */
using System;
using UnityEngine;


[Serializable]
public struct MinMax {
	public float min;
	public float max;

	public MinMax(float _min,float _max)
	{
		if (_min<_max)
		{
			min = _min;
			max = _max;
		}
		else
		{
			max = _min;
			min = _max;
		}
	}
}
