using UnityEngine;
using System.Collections;
using System.Collections.Generic;//So that we may use the list type object

#region Interface LevelInfo

public interface LevelInfo
{
	string GetAsString();
}

#endregion


public class GameController : MonoBehaviour, LevelInfo 
{
	
	#region public variables
	public AudioClip m_buttonAudioClip;
	public GameObject m_ratingScreenPrefab;
	public GameObject m_pauseScreenPrefab;
	public GameObject m_gameOverScreenPrefab;
	public TGFancyLabel m_scoreLabel;
	public GameObject[] m_track1RoadsLoaded;
	public GameObject[] m_track2RoadsLoaded;
	public GameObject[] m_mountainsLoaded;
	public GameObject[] m_patternsPrefabsLoaded;
	public RobotController m_topTrackPlayer;
	public RobotController m_bottomTrackPlayer;
	public AudioClip m_gameOverAudioClip;
	public AudioClip m_PlayerJumpAudioClip;
	public AudioClip m_PlayerScreamAudioClip;
	public AudioClip m_puppyBarkAudioClip;
	public GameObject m_highScorePrefab;
	private GameObject m_highScoreObj;
	public GameObject m_bone;
	public GameObject[] m_hurdlesTopLoaded;
	public GameObject[] m_hurdlesBottomLoaded;
	public GameObject m_blastParticlePrefab;
	public bool m_bPause;
	bool m_bGameOver = false;
	float m_timeBonePower = 8f;
    public float m_roadWidth = 10.24f;
	public float m_timeToUpdateScore = 1f;
	public float m_speed = 4f;
	GameObject m_gameOver;
	float m_timeOutToCheckForTrackReallignment;
	public GameObject m_protectivePrefab;
	GameObject m_protective1 = null;
	GameObject m_protective2 = null;
	public float m_maxSpeed = 6f;
	#endregion
	
	#region Private Variables
	List<GameObject> m_patternsLoaded = new List<GameObject>();			//loaded patterns
	List<GameObject> m_track1Roads = new List<GameObject>();			//loaded roads of the top track
	List<GameObject> m_track2Roads = new List<GameObject>();			//loaded roads of the bottom track
	List<GameObject> m_hurdlesTopNotInGame = new List<GameObject>();	//Top hurdles not in game
	List<GameObject> m_hurdlesBottomNotInGame = new List<GameObject>();	//Bottom hurdles not in game
	List<GameObject> m_hurdlesTop = new List<GameObject>();				//Top hurdles in game
	List<GameObject> m_hurdlesBottom = new List<GameObject>();			//Bottom hurdles in game
	List<GameObject> m_mountains = new List<GameObject>();				//loaded mountains
	float m_durationToCheckForTrackReallignment = 0.4f;
	float m_timeOutToCheckForAddingTopHurdles = 2.5f;
	float m_timeOutToCheckForAddingBottomHurdles = 2f;
	Transform m_cameraTransform = null;
	float m_score = 0f;
	float m_puppyBarkSoundPlay = 4f;
	float m_bonus = 0.5f;
	int highScore = 0;
	bool highscoreShown = false;
	public AudioClip m_loseProtectiveAudoClip;

	#endregion
	void Awake()
	{
		Application.targetFrameRate = 60;
	}
	
	void Start () 
	{
		m_timeOutToCheckForTrackReallignment = m_durationToCheckForTrackReallignment;
		m_cameraTransform = Camera.main.transform;
		m_scoreLabel.SetNumber( (int)m_score );
		
		//Load the tracks
		for ( int iCount = 0; iCount < m_track1RoadsLoaded.Length; iCount++ )
		{
			GameObject temp = m_track1RoadsLoaded[iCount];
			temp.transform.position = new Vector3( iCount * m_roadWidth, temp.transform.position.y, temp.transform.position.z );
			m_track1Roads.Add( temp );
		}
		for ( int iCount = 0; iCount < m_track2RoadsLoaded.Length; iCount++ )
		{
			GameObject temp = m_track2RoadsLoaded[iCount];
			temp.transform.position = new Vector3( iCount * m_roadWidth, temp.transform.position.y, temp.transform.position.z );
			m_track2Roads.Add( temp );
		}
		for ( int iCount = 0; iCount < m_hurdlesTopLoaded.Length; iCount++ )
		{
			GameObject temp = m_hurdlesTopLoaded[iCount];
			temp.SetActive(false);
			m_hurdlesTopNotInGame.Add( temp );
		}
		for ( int iCount = 0; iCount < m_hurdlesBottomLoaded.Length; iCount++ )
		{
			GameObject temp = m_hurdlesBottomLoaded[iCount];
			temp.SetActive(false);
			m_hurdlesBottomNotInGame.Add( temp );
		}
		//Add mountains also
		for ( int iCount = 0; iCount < m_mountainsLoaded.Length; iCount++ )
		{
			GameObject temp = m_mountainsLoaded[iCount];
			temp.transform.position = new Vector3( iCount * 8, temp.transform.position.y, temp.transform.position.z );
			m_mountains.Add( temp );
		}
		//Add the prefabs
		float xpos = 0f;
		for ( int iCount = 0; iCount < m_patternsPrefabsLoaded.Length; iCount++ )
		{
			GameObject temp = (GameObject)Instantiate( m_patternsPrefabsLoaded[iCount], m_patternsPrefabsLoaded[iCount].transform.position, m_patternsPrefabsLoaded[iCount].transform.rotation );
			if ( iCount > 0 )
			{
				float newXPos = xpos + temp.GetComponent<PatternScript>().m_width/2f;
				temp.transform.position = new Vector3( newXPos, temp.transform.position.y, temp.transform.position.z );
			}
			xpos += temp.GetComponent<PatternScript>().m_width/2f + 5f;
			temp.SetActive( true );
			m_patternsLoaded.Add( temp );
		}
		//Add Protective Shield around both players
		m_protective1 = (GameObject) Instantiate( m_protectivePrefab, m_protectivePrefab.transform.position, m_protectivePrefab.transform.rotation );
		m_protective2 = (GameObject) Instantiate( m_protectivePrefab, m_protectivePrefab.transform.position, m_protectivePrefab.transform.rotation );
		m_protective1.SetActive( false );
		m_protective2.SetActive( false );
		
		m_topTrackPlayer.SetSpeed( m_speed );
		m_bottomTrackPlayer.SetSpeed( m_speed );
		
		m_bone.SetActive( false );	//Hide the bone for collecting power
		highScore = PreviewLabs.PlayerPrefs.GetInt( "HighScore", 0 );

		//Handle Sounds
		WorkOnBackgroundSounds();
	}
	
	void Update()
	{
		if ( m_bPause || m_bGameOver )
			return ;
		
		#if UNITY_EDITOR || UNITY_WINRT || UNITY_STANDALONE || UNITY_WEBPLAYER || UNITY_WEBGL
		if ( Input.GetKeyDown( KeyCode.Escape ) || Input.GetKeyDown( KeyCode.F10 ) )
		{
			m_bPause = true;
			m_bottomTrackPlayer.pause();
			m_topTrackPlayer.pause();
			Vector3 temppos = new Vector3( m_bottomTrackPlayer.transform.position.x + 1.8f, m_ratingScreenPrefab.transform.position.y, -4f ) ;
			Instantiate( m_ratingScreenPrefab, temppos, m_ratingScreenPrefab.transform.rotation );
			return ;
		}
		#endif
		HandleTouchActions();
		
		m_timeOutToCheckForTrackReallignment -= Time.deltaTime;
		if ( m_timeOutToCheckForTrackReallignment < 0f )
		{
			m_timeOutToCheckForTrackReallignment = m_durationToCheckForTrackReallignment;
			CheckTracks();
			CheckPatterns();
		}
		m_timeBonePower -= Time.deltaTime;
		if ( m_timeBonePower < 0f )
		{
			m_timeBonePower = 12f;
			if ( false == m_bottomTrackPlayer.getProtected() )
			{
				if ( m_bone.GetComponent<SpriteRenderer>().isVisible == false ) //If bone not visible
				{
					float tempy = -0.9554f;
					int aob = Random.Range( 0, 2 );
					if ( aob == 0 )
					{
						tempy = 4.13f;
					}
					else
					{
						tempy = -0.9554f;
					}
					m_bone.transform.position = new Vector3( Camera.main.transform.position.x + 5f, tempy, m_bone.transform.position.z );
					m_bone.SetActive( true );
				}
			}
		}
		
		m_puppyBarkSoundPlay -= Time.deltaTime;
		if ( m_puppyBarkSoundPlay < 0f)
		{
			m_puppyBarkSoundPlay = 4f;
			#if !UNITY_WEBGL
			PuppyBark();
			Invoke ( "PuppyBark", 0.5f);
			#endif
		}
		if ( m_topTrackPlayer.getProtected() || m_bottomTrackPlayer.getProtected() )
		{
			m_protective1.transform.position = m_topTrackPlayer.transform.position;
			m_protective2.transform.position = m_bottomTrackPlayer.transform.position;
		}
		
		m_timeOutToCheckForAddingTopHurdles -= Time.deltaTime;
		if ( m_timeOutToCheckForAddingTopHurdles < 0f )
		{
			m_timeOutToCheckForAddingTopHurdles = Random.Range( 2.0f, 4.0f );
			AddTopHurdle();
			m_speed += 0.08f;
			if ( m_speed >= m_maxSpeed )
			{
				m_speed = m_maxSpeed;
			}
			m_topTrackPlayer.SetSpeed( m_speed );
			m_bottomTrackPlayer.SetSpeed( m_speed );
		}

		m_timeOutToCheckForAddingBottomHurdles -= Time.deltaTime;
		if ( m_timeOutToCheckForAddingBottomHurdles < 0f )
		{
			m_timeOutToCheckForAddingBottomHurdles = Random.Range( 2.0f, 4.0f );
			AddBottomHurdle();
			m_speed += 0.08f;
			if ( m_speed >= m_maxSpeed )
			{
				m_speed = m_maxSpeed;
			}
			m_topTrackPlayer.SetSpeed( m_speed );
			m_bottomTrackPlayer.SetSpeed( m_speed );
		}
		//Update score
		m_score += Time.deltaTime * m_bonus * 10f;
		m_timeToUpdateScore -= Time.deltaTime;
		if ( m_timeToUpdateScore < 0f )
		{
			m_timeToUpdateScore = 0.5f;
			m_scoreLabel.SetNumber( (int)m_score );
			//Show highscore
			if ( ( m_score > highScore ) && !highscoreShown )
			{
				highscoreShown = true;
				Vector3 pos = new Vector3( Camera.main.transform.position.x, m_highScorePrefab.transform.position.y, m_highScorePrefab.transform.position.z );
				m_highScoreObj = (GameObject)Instantiate( m_highScorePrefab, pos, m_highScorePrefab.transform.rotation );
				StartCoroutine( "ShowHighScoreAnimation" );
			}
		}
	}

	void PuppyBark()
	{
		if ( SoundManager.IsSoundEnabled() )
			AudioSource.PlayClipAtPoint( m_puppyBarkAudioClip, new Vector3( 0f, 0f, Camera.main.transform.position.z) );
	}

	IEnumerator ShowHighScoreAnimation() 
	{
		//Drop down to the middle of the screen.
		float startTime = Time.time;
		float totalDuration = 0.5f;
		float step = 0f;
		Vector3 startPos;
		Vector3 endPos;
		Debug.Log ( "HighScore" );
		m_highScoreObj.transform.parent = Camera.main.transform;
		startPos = m_highScoreObj.transform.position;
		endPos = new Vector3( Camera.main.transform.position.x , 0f, m_highScoreObj.transform.position.z );
		while( true )
		{
			step = (Time.time - startTime)/totalDuration;
			if ( step > 1f )
			{
				break;
			}
			startPos.x = Camera.main.transform.position.x;
			endPos.x = Camera.main.transform.position.x;
			m_highScoreObj.transform.position = Vector3.Lerp( startPos, endPos, step );
			yield return null;
		}
		endPos.x = m_highScoreObj.transform.position.x;
		m_highScoreObj.transform.position = endPos;
		yield return new WaitForSeconds ( 0.5f );
		
		//Then move up and hide
		startTime = Time.time;
		totalDuration = 1.5f;
		step = 0f;
		startPos = m_highScoreObj.transform.position;
		endPos = new Vector3( Camera.main.transform.position.x , 6f, m_highScoreObj.transform.position.z );
		while( true )
		{
			step = (Time.time - startTime)/totalDuration;
			if ( step > 1f )
			{
				break;
			}
			startPos.x = Camera.main.transform.position.x;
			endPos.x = Camera.main.transform.position.x;
			m_highScoreObj.transform.position = Vector3.Lerp( startPos, endPos, step );
			
			yield return null;
		}
		endPos.x = m_highScoreObj.transform.position.x;
		m_highScoreObj.transform.position = endPos;
		m_highScoreObj.SetActive( false );
	}

	public void removeProtected()
	{

		m_topTrackPlayer.setProtected( false );
		m_bottomTrackPlayer.setProtected( false );
		m_protective1.SetActive( false );
		m_protective2.SetActive( false );
	}
	#region Propogated calls
	public void CollidedWithBone( GameObject Player )
	{
		m_bone.SetActive( false );
		//Play Puppy Sound
		if ( SoundManager.IsSoundEnabled() )
			AudioSource.PlayClipAtPoint( m_puppyBarkAudioClip, new Vector3( 0f, 0f, Camera.main.transform.position.z) );
			
		//Protective layer of air!
		m_protective1.transform.position = m_topTrackPlayer.transform.position;
		m_protective2.transform.position = m_bottomTrackPlayer.transform.position;
		m_topTrackPlayer.setProtected( true );
		m_bottomTrackPlayer.setProtected( true );
		m_protective1.SetActive( true );
		m_protective2.SetActive( true );
	}
	
	public void CollidedWithHurdle( GameObject player )
	{
		if ( m_bGameOver )
			return ;
		if ( m_topTrackPlayer.getProtected() || m_bottomTrackPlayer.getProtected() )
		{
			m_topTrackPlayer.setProtected( false );
			m_bottomTrackPlayer.setProtected( false );
			m_protective1.SetActive( false );
			m_protective2.SetActive( false );
			return ;
		}
		m_topTrackPlayer.SetDead();
		m_bottomTrackPlayer.SetDead();
		m_bGameOver = true;
		if ( SoundManager.IsSoundEnabled() )
			AudioSource.PlayClipAtPoint( m_PlayerScreamAudioClip, new Vector3( 0f, 0f, Camera.main.transform.position.z) );
		audio.Stop();
		Invoke ( "GameOverAnimation", 0f);
		Invoke ( "ShowGameOver", 1f );
	}


	public void playLoseProtective()
	{
		if ( SoundManager.IsSoundEnabled() )
			AudioSource.PlayClipAtPoint( m_loseProtectiveAudoClip, new Vector3( 0f, 0f, Camera.main.transform.position.z) );

	}
	void GameOverAnimation()
	{
		m_topTrackPlayer.GetComponent<RobotController>().setGameOverAnimation();
		m_bottomTrackPlayer.GetComponent<RobotController>().setGameOverAnimation();
	}

	void playScreamClip()
	{
		if ( SoundManager.IsSoundEnabled() )
			AudioSource.PlayClipAtPoint( m_PlayerScreamAudioClip, new Vector3( 0f, 0f, Camera.main.transform.position.z) );
	}

	void ShowGameOver()
	{
		if ( SoundManager.IsSoundEnabled() )
			AudioSource.PlayClipAtPoint( m_gameOverAudioClip, new Vector3( 0f, 0f, Camera.main.transform.position.z) );
		PreviewLabs.PlayerPrefs.SetInt( "ShowReplay", 1 );
		PreviewLabs.PlayerPrefs.SetInt( "CurrentScore", (int)m_score );
		PreviewLabs.PlayerPrefs.Flush();
		int savedHighScore = PreviewLabs.PlayerPrefs.GetInt( "HighScore", 0 );
		if ( m_score > savedHighScore )
		{
			PreviewLabs.PlayerPrefs.SetInt( "HighScore", (int)m_score );
			PreviewLabs.PlayerPrefs.SetBool( "ShowHighCelebration", true );
		}
		PreviewLabs.PlayerPrefs.Flush();
		Vector3 gameOverPos = new Vector3( Camera.main.transform.position.x, m_gameOverScreenPrefab.transform.position.y, m_gameOverScreenPrefab.transform.position.z );
		gameOverPos.z = -4f;
		m_gameOver = (GameObject)Instantiate( m_gameOverScreenPrefab, gameOverPos, m_gameOverScreenPrefab.transform.rotation );
	}
	#endregion
	#region Hurdles
	void AddTopHurdle()
	{
		if ( m_hurdlesTopNotInGame.Count > 0 )
		{
			int index = TGUnityUtilities.RandomNumber( 0, m_hurdlesTopNotInGame.Count - 1 );
			GameObject temp = m_hurdlesTopNotInGame[index];
			temp.transform.position = new Vector3( m_cameraTransform.position.x + 5f + Random.Range( 0f, 1f ), temp.transform.position.y, 0.05f );
			temp.SetActive( true );
			m_hurdlesTop.Add( temp );
			m_hurdlesTopNotInGame.RemoveAt( index );
		}
	}

	void AddBottomHurdle()
	{
		if ( m_hurdlesBottomNotInGame.Count > 0 )
		{
			int index = TGUnityUtilities.RandomNumber( 0, m_hurdlesBottomNotInGame.Count - 1 );
			GameObject temp = m_hurdlesBottomNotInGame[index];
			temp.transform.position = new Vector3( m_cameraTransform.position.x + 5f + Random.Range( 0f, 1f ), temp.transform.position.y, 0.05f );
			temp.SetActive( true );
			m_hurdlesBottom.Add( temp );
			m_hurdlesBottomNotInGame.RemoveAt( index );
		}
	}
	#endregion
	#region Tracks	

	void CheckTracks()
	{
		//Change both track positions asynchronously
		if ( m_track1Roads[0].GetComponent<SpriteRenderer>().isVisible == false  )
		{
			GameObject Last = m_track1Roads[m_track1Roads.Count - 1];
			GameObject going = m_track1Roads[0];
			Vector3 Pos = going.transform.position;
			Pos.x = Last.transform.position.x + m_roadWidth;
			going.transform.position = Pos;
			m_track1Roads.RemoveAt( 0 );
			m_track1Roads.Add( going );
		}
		if ( m_track2Roads[0].GetComponent<SpriteRenderer>().isVisible == false  )
		{
			GameObject Last = m_track2Roads[m_track2Roads.Count - 1];
			GameObject going = m_track2Roads[0];
			Vector3 Pos = going.transform.position;
			Pos.x = Last.transform.position.x + m_roadWidth;
			going.transform.position = Pos;
			m_track2Roads.RemoveAt( 0 );
			m_track2Roads.Add( going );
		}
		//Also see what to remove
		if ( m_hurdlesTop.Count > 0 && m_hurdlesTop[0].GetComponent<SpriteRenderer>().isVisible == false  )
		{
			float camxpos = Camera.main.transform.position.x;
			if ( m_hurdlesTop[0].transform.position.x < ( camxpos - 5f ) )
			{
				GameObject With = m_hurdlesTop[0];
				m_hurdlesTop.RemoveAt( 0 );
				m_hurdlesTopNotInGame.Add( With );
				m_bonus += 0.5f;
			}
		}
		if ( m_hurdlesBottom.Count > 0 && m_hurdlesBottom[0].GetComponent<SpriteRenderer>().isVisible == false  )
		{
			float camxpos = Camera.main.transform.position.x;
			if ( m_hurdlesBottom[0].transform.position.x < ( camxpos - 5f ) )
			{
				GameObject With = m_hurdlesBottom[0];
				m_hurdlesBottom.RemoveAt( 0 );
				m_hurdlesBottomNotInGame.Add( With );
				m_bonus += 0.5f;
			}

		}

	}
	#endregion
	#region Patterns

	void CheckPatterns()
	{
		//Move the mountain that went out of view to the end
		if ( m_mountains[0].GetComponent<SpriteRenderer>().isVisible == false  )
		{
			GameObject Last = m_mountains[m_mountains.Count - 1];
			GameObject going = m_mountains[0];
			Vector3 Pos = going.transform.position;
			Pos.x = Last.transform.position.x + 8f;
			going.transform.position = Pos;
			m_mountains.RemoveAt( 0 );
			m_mountains.Add( going );
		}
		//Check if the first element is gone way way back
		GameObject pfirstelem = m_patternsLoaded[0];
		if ( ( pfirstelem.transform.position.x + 6f ) < Camera.main.transform.position.x )
		{
			GameObject Last = m_patternsLoaded[m_patternsLoaded.Count - 1];
			GameObject going = m_patternsLoaded[0];
			Vector3 Pos = going.transform.position;
			Pos.x = Last.transform.position.x + 8f;
			going.transform.position = Pos;
			m_patternsLoaded.RemoveAt( 0 );
			m_patternsLoaded.Add( going );
			going.SetActive( false );
		}
		for ( int iCount = 0; iCount < m_patternsLoaded.Count; iCount++ )
		{
			GameObject pelem = m_patternsLoaded[iCount];
			if ( ( pelem.transform.position.x - ( 10f ) ) < Camera.main.transform.position.x )
			{
				pelem.SetActive( true );
			}
			else
			{
				pelem.SetActive( false );
			}
		}
		
	}

	#endregion
	#region ChangeTracks
	
	void ChangeTracks()
	{
		//Change both track positions asynchronously
		if ( m_track1Roads[0].GetComponent<SpriteRenderer>().isVisible == false  )
		{
			GameObject Last = m_track1Roads[m_track1Roads.Count - 1];
			GameObject going = m_track1Roads[0];
			Vector3 Pos = going.transform.position;
			Pos.x = Last.transform.position.x + m_roadWidth + m_roadWidth/2;
			Pos.y = Last.transform.position.y + 1.5f;
			going.transform.position = Pos;
			m_track1Roads.RemoveAt( 0 );
			m_track1Roads.Add( going );
		}
		if ( m_track2Roads[0].GetComponent<SpriteRenderer>().isVisible == false  )
		{
			GameObject Last = m_track2Roads[m_track2Roads.Count - 1];
			GameObject going = m_track2Roads[0];
			Vector3 Pos = going.transform.position;
			Pos.x = Last.transform.position.x + m_roadWidth + m_roadWidth/2;
			Pos.y = Last.transform.position.y + 1.5f;
			going.transform.position = Pos;
			m_track2Roads.RemoveAt( 0 );
			m_track2Roads.Add( going );
		}
	}
	#endregion
	#region Touch Handling
	
	void HandleTouchActions()
	{
		if ( Application.platform == RuntimePlatform.Android ||
			Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.WP8Player )
		{
			//Touch devices
			for ( int iCount = 0; iCount < Input.touchCount; iCount++ )
			{
				if ( Input.GetTouch ( iCount ).phase == TouchPhase.Began  )
				{
					TouchDownAt( Input.GetTouch( iCount ).position );
				}
				if ( Input.GetTouch ( iCount ).phase == TouchPhase.Ended  )
				{
					TouchUpAt( Input.GetTouch( iCount ).position );
				}
				if ( Input.GetTouch ( iCount ).phase == TouchPhase.Canceled  )
				{
					TouchCanceled( Input.GetTouch( iCount ).position );
				}
			}
		}
		else
		{
			if ( Input.GetMouseButtonDown( 0 ) )
			{
				TouchDownAt( Input.mousePosition ) ;
			}
			if ( Input.GetMouseButtonUp( 0 ) )
			{
				TouchUpAt( Input.mousePosition ) ;
			}
		}
	}
	
	void TouchDownAt( Vector3 position )
	{
		Ray torayformouse = Camera.main.ScreenPointToRay ( position );
		RaycastHit rcastinfo;
		if ( Physics.Raycast( torayformouse, out rcastinfo, 1000f ) )
		{
			if ( rcastinfo.transform.tag == "Button" )
			{
				ButtonState a = rcastinfo.transform.GetComponent<ButtonState>();
				a.TouchDown();
				if ( SoundManager.IsSoundEnabled() )
					AudioSource.PlayClipAtPoint( m_buttonAudioClip, new Vector3( 0f, 0f, Camera.main.transform.position.z) );
			}
			else
			if ( rcastinfo.transform.tag == "TopPart" )
			{
				m_topTrackPlayer.Jump();
				if ( SoundManager.IsSoundEnabled() )
					AudioSource.PlayClipAtPoint( m_PlayerJumpAudioClip, new Vector3( 0f, 0f, Camera.main.transform.position.z) );
			}
			else
			if ( rcastinfo.transform.tag == "BottomPart" )
			{
				m_bottomTrackPlayer.Jump();
				if ( SoundManager.IsSoundEnabled() )
					AudioSource.PlayClipAtPoint( m_PlayerJumpAudioClip, new Vector3( 0f, 0f, Camera.main.transform.position.z) );
			}
				
		}
	}

	void TouchUpAt( Vector3 position )
	{
		Ray torayformouse = Camera.main.ScreenPointToRay ( position );
		RaycastHit rcastinfo;
		if ( Physics.Raycast( torayformouse, out rcastinfo, 1000f ) )
		{
			if ( rcastinfo.transform.tag == "Button" )
			{
				ButtonState a = rcastinfo.transform.GetComponent<ButtonState>();

				if ( a.m_bPressed && rcastinfo.transform.name == "PauseButton" )
				{
					m_bPause = true;
					m_bottomTrackPlayer.pause();
					m_topTrackPlayer.pause();
					Instantiate( m_pauseScreenPrefab, m_pauseScreenPrefab.transform.position, m_pauseScreenPrefab.transform.rotation );
				}
			}

		}
		GameObject[] buttons = GameObject.FindGameObjectsWithTag ( "Button" );
		for ( int iCount = 0; iCount < buttons.Length; iCount++ )
		{
			ButtonState a = buttons[iCount].GetComponent<ButtonState>();
			if ( a != null )
				a.TouchUp();
		}
	}

	void TouchCanceled( Vector3 position )
	{
		GameObject[] buttons = GameObject.FindGameObjectsWithTag ( "Button" );
		for ( int iCount = 0; iCount < buttons.Length; iCount++ )
		{
			ButtonState a = buttons[iCount].GetComponent<ButtonState>();
			if ( a != null )
				a.TouchUp();
		}

	}
	public string GetAsString ()
	{
		return string.Empty;
	}
	#endregion
	#region Button Actions

	public void ContinueFromPausedState()
	{
		m_bPause = false;
		m_bottomTrackPlayer.resume();
		m_topTrackPlayer.resume();
	}

	public void WorkOnBackgroundSounds()
	{
		if ( SoundManager.IsSoundEnabled() )
			audio.Play();
		else
			audio.Stop();
	}


	#endregion
	public void OnApplicationQuit()
	{
		Utilities.EndSessionLog();
	}
}
