/*
 * Keeps the label's text as the decimal string of the last number set.
 */
using UnityEngine;

public class TGFancyLabel : MonoBehaviour
{
	public string m_text = "";

	public void SetNumber( int number )
	{
		m_text = number.ToString();
	}
}
