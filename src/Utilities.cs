/*
 * Logs how many seconds of game time have passed when the session ends.
 */
using UnityEngine;

public class Utilities
{
	public static void EndSessionLog()
	{
		Debug.Log( "Session ended after " + Time.time + " s" );
	}
}
