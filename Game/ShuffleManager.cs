/*
 * Shuffles arrays in place as extension methods: Shuffle swaps from the end using a new unseeded
 * System.Random each call, while ShuffleUnity uses UnityEngine.Random, so a prior Random.InitState
 * makes its order repeat.
 */
using UnityEngine;

public static class ShuffleManager
{
	private static System.Random rng=new System.Random(0);

	public static void Shuffle<T>(this T[] array)
	{
		rng = new System.Random ();
		int n=array.Length;
		while(n>1)
		{
			int k=rng.Next(n);
			n--;
			T temp=array[n];
			array[n]=array[k];
			array[k] = temp;
		}
	}




	public static void ShuffleUnity<T>(this T[] array)
	{
		for(int i=0; i<array.Length; i++)
		{
			int random=Random.Range (0, array.Length);
			T temp=array[random];
			array[random]=array[i];
			array[i]=temp;
		}
	}
}
