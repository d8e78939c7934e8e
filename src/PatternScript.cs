/*
 * Carries one width number per object; the scene built in Program sets 6 and 8.
 */
using UnityEngine;

public class PatternScript : MonoBehaviour
{
	public float m_width;
}
