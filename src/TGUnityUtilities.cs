using UnityEngine;

public class TGUnityUtilities
{
	//A whole number from min to max, both included
	public static int RandomNumber( int min, int max )
	{
		return Random.Range( min, max + 1 );
	}
}
