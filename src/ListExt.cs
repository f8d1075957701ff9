/*
 * Swaps two elements in place, for lists and for arrays. An out-of-range index throws from the
 * indexer before anything is written.
 */
using System.Collections.Generic;

public static class ListExt
{
	public static void Swap<T>(this IList<T> list, int idxA, int idxB)
	{
		T temp = list[idxA];
		list[idxA] = list[idxB];
		list[idxB] = temp;
	}

	public static void Swap<T>(this T[] list, int idxA, int idxB)
	{
		T temp = list[idxA];
		list[idxA] = list[idxB];
		list[idxB] = temp;
	}
}
