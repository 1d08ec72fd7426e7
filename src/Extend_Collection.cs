/*
 * Bounds checks, not element searches: Contains(index) is true for a valid position.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Extend_Collection
{
	public static bool Contains<T>(this T[] arr, int index) {
		return index >= 0 && index < arr.Length;
	}
	public static bool Contains<T>(this List<T> arr, int index) {
		return index >= 0 && index < arr.Count;
	}
}
