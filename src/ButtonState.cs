/*
 * Holds whether a button is pressed: TouchDown sets the flag and TouchUp clears it.
 */
using UnityEngine;

public class ButtonState : MonoBehaviour
{
	public bool m_bPressed = false;

	public void TouchDown()
	{
		m_bPressed = true;
	}

	public void TouchUp()
	{
		m_bPressed = false;
	}
}
