/*
 * Moves a robot along x at whatever speed the game sets, and runs a simple jump whose upward speed
 * gravity wears down each frame until it lands on the ground height taken in Start. Pausing or
 * death stops Update from moving it at all. Hurdle and bone contacts go back to the game
 * controller, which decides what follows; the shield flag is only stored here.
 */
using UnityEngine;

public class RobotController : MonoBehaviour
{
	#region public variables
	public GameController m_gameController;
	public float m_jumpSpeed = 10f;
	public float m_gravity = 25f;
	#endregion

	#region Private Variables
	float m_speed = 0f;
	float m_groundY = 0f;
	float m_verticalSpeed = 0f;
	bool m_bPaused = false;
	bool m_bDead = false;
	bool m_bInAir = false;
	bool m_bProtected = false;
	#endregion

	void Start()
	{
		m_groundY = transform.position.y;
		GetComponent<Animator>().Play( "Run" );
	}

	void Update()
	{
		if ( m_bPaused || m_bDead )
			return ;
		Vector3 pos = transform.position;
		pos.x += m_speed * Time.deltaTime;
		if ( m_bInAir )
		{
			// With the defaults, upward speed 10 falls by 25 each second, so a jump rises about 2
			// units and lasts about 0.8 s before the ground check snaps it back.
			m_verticalSpeed -= m_gravity * Time.deltaTime;
			pos.y += m_verticalSpeed * Time.deltaTime;
			if ( pos.y <= m_groundY )
			{
				pos.y = m_groundY;
				m_bInAir = false;
				GetComponent<Animator>().Play( "Run" );
			}
		}
		transform.position = pos;
	}

	public void SetSpeed( float speed )
	{
		m_speed = speed;
	}

	public void pause()
	{
		m_bPaused = true;
	}

	public void resume()
	{
		m_bPaused = false;
	}

	public void Jump()
	{
		if ( m_bInAir )
			return ;
		m_bInAir = true;
		m_verticalSpeed = m_jumpSpeed;
		GetComponent<Animator>().Play( "Jump" );
	}

	public bool getProtected()
	{
		return m_bProtected;
	}

	public void setProtected( bool bProtected )
	{
		m_bProtected = bProtected;
	}

	public void SetDead()
	{
		m_bDead = true;
		GetComponent<Animator>().Play( "Dead" );
	}

	public void setGameOverAnimation()
	{
		GetComponent<Animator>().Play( "GameOver" );
	}

	void OnTriggerEnter( Collider other )
	{
		if ( other.tag == "Hurdle" )
		{
			// A shielded robot first asks for the shield-loss sound, then reports the hit either
			// way.
			if ( m_bProtected )
				m_gameController.playLoseProtective();
			m_gameController.CollidedWithHurdle( gameObject );
		}
		else
		if ( other.tag == "Bone" )
		{
			m_gameController.CollidedWithBone( gameObject );
		}
	}
}
