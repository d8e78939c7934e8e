// Does Unity's part for the game: builds the scene in code, as the Unity inspector would wire it, and runs frames from typed commands.
using System;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Places a new object at a world position with a sprite of the given size; only a tagged
	/// object also gets a box collider, width by height by 1, so untagged objects are never hit by
	/// Physics.Raycast or sent triggers.
	/// </summary>
	static GameObject Make( string name, float x, float y, float z, float width, float height, string tag )
	{
		GameObject item = new GameObject( name );
		item.transform.position = new Vector3( x, y, z );
		item.AddComponent<SpriteRenderer>().size = new Vector2( width, height );
		if ( tag != null )
		{
			item.tag = tag;
			item.AddComponent<BoxCollider>().size = new Vector3( width, height, 1f );
		}
		return item;
	}

	/// <summary>
	/// Builds count objects, all at x 0 and height y, named with their index appended:
	/// Row("Mountain", 3, ...) gives Mountain0, Mountain1 and Mountain2.
	/// </summary>
	static GameObject[] Row( string name, int count, float y, float width, float height, string tag )
	{
		GameObject[] items = new GameObject[count];
		for ( int iCount = 0; iCount < count; iCount++ )
			items[iCount] = Make( name + iCount, 0f, y, 0f, width, height, tag );
		return items;
	}

	static RobotController Robot( string name, float y, GameController game )
	{
		GameObject robot = Make( name, 0f, y, 0f, 1f, 1f, "Player" );
		robot.AddComponent<Animator>();
		RobotController controller = robot.AddComponent<RobotController>();
		controller.m_gameController = game;
		return controller;
	}

	/// <summary>
	/// The controller's host is made first, and Engine walks the scene in creation order, so in
	/// every Step the game's Awake, Start and Update run before the robots'.
	/// </summary>
	public static GameController BuildScene()
	{
		GameObject host = new GameObject( "GameController" );
		host.AddComponent<AudioSource>().clip = new AudioClip( "Music" );
		GameController game = host.AddComponent<GameController>();
		// Each robot's Start records its y at that moment as its ground, so these heights are
		// where it lands after a jump.
		game.m_topTrackPlayer = Robot( "TopRobot", 4.13f, game );
		game.m_bottomTrackPlayer = Robot( "BottomRobot", -0.9554f, game );

		//The camera follows the bottom robot; the two halves and the pause button go with it
		GameObject view = Make( "Main Camera", 5f, 1.6f, -10f, 0f, 0f, null );
		// Tagged after Make rather than through it, so Camera.main finds it but it gets no
		// collider.
		view.tag = "MainCamera";
		Camera camera = view.AddComponent<Camera>();
		camera.pixelWidth = 800;
		camera.pixelHeight = 480;
		// The parent setter keeps the world position, so the camera holds its 5-unit lead over the
		// robot, which starts at x 0, and moves with it.
		view.transform.parent = game.m_bottomTrackPlayer.transform;
		// 16.67 is the view width, 2 × 5 × 800 / 480 with orthographicSize 5; halves 5 high at y
		// 4.1 and −0.9 meet at the camera's y of 1.6.
		Make( "TopHalf", 5f, 4.1f, -9f, 16.67f, 5f, "TopPart" ).transform.parent = view.transform;
		Make( "BottomHalf", 5f, -0.9f, -9f, 16.67f, 5f, "BottomPart" ).transform.parent = view.transform;
		// At the start, screen (770, 450) maps to about (12.71, 5.98), inside this button; at z
		// −9.5 it is nearer the camera than the halves at −9, so the ray keeps it.
		GameObject pauseButton = Make( "PauseButton", 12.7f, 6f, -9.5f, 1f, 1f, "Button" );
		pauseButton.AddComponent<ButtonState>();
		pauseButton.transform.parent = view.transform;

		game.m_scoreLabel = Make( "ScoreLabel", 0f, 6f, -9f, 0f, 0f, null ).AddComponent<TGFancyLabel>();
		game.m_track1RoadsLoaded = Row( "TopRoad", 3, 3.4f, game.m_roadWidth, 0.5f, null );
		game.m_track2RoadsLoaded = Row( "BottomRoad", 3, -1.7f, game.m_roadWidth, 0.5f, null );
		game.m_mountainsLoaded = Row( "Mountain", 3, 2f, 8f, 4f, null );
		game.m_patternsPrefabsLoaded = Row( "Pattern", 2, 1f, 0f, 0f, null );
		game.m_patternsPrefabsLoaded[0].AddComponent<PatternScript>().m_width = 6f;
		game.m_patternsPrefabsLoaded[1].AddComponent<PatternScript>().m_width = 8f;
		// Hurdle and robot share a bottom edge: 4.03 − 0.4 = 4.13 − 0.5 = 3.63 on top, and −1.4554
		// on the bottom track.
		game.m_hurdlesTopLoaded = Row( "TopHurdle", 3, 4.03f, 0.5f, 0.8f, "Hurdle" );
		game.m_hurdlesBottomLoaded = Row( "BottomHurdle", 3, -1.0554f, 0.5f, 0.8f, "Hurdle" );
		game.m_bone = Make( "Bone", 0f, 0f, 0f, 0.5f, 0.5f, "Bone" );
		game.m_protectivePrefab = Make( "Shield", 0f, 0f, -1f, 1.4f, 1.4f, null );
		game.m_ratingScreenPrefab = Make( "RatingScreen", 0f, 1.6f, -4f, 8f, 6f, null );
		game.m_pauseScreenPrefab = Make( "PauseScreen", 0f, 1.6f, -4f, 8f, 6f, null );
		game.m_gameOverScreenPrefab = Make( "GameOverScreen", 0f, 1.6f, -4f, 8f, 6f, null );
		game.m_highScorePrefab = Make( "HighScore", 0f, 8f, -5f, 4f, 1f, null );
		game.m_buttonAudioClip = new AudioClip( "Click" );
		game.m_gameOverAudioClip = new AudioClip( "GameOver" );
		game.m_PlayerJumpAudioClip = new AudioClip( "Jump" );
		game.m_PlayerScreamAudioClip = new AudioClip( "Scream" );
		game.m_puppyBarkAudioClip = new AudioClip( "Bark" );
		game.m_loseProtectiveAudoClip = new AudioClip( "LoseShield" );
		return game;
	}

	//One command: wait S, down X Y, up X Y, cancel X Y, key NAME, continue, sound on|off
	public static void Do( GameController game, string line )
	{
		// An empty or blank line leaves no words, so words[0] throws IndexOutOfRangeException,
		// which Main reports as unreadable.
		string[] words = line.Split( ' ', StringSplitOptions.RemoveEmptyEntries );
		switch ( words[0] )
		{
			case "wait":
				// Seconds become frames at 60 a second, rounded: wait 0.01 gives 1 frame, wait 2.1
				// gives 126, and zero or less gives none.
				for ( int frame = (int)Math.Round( float.Parse( words[1] ) * 60f ); frame > 0; frame-- )
					Engine.Step();
				break;
			case "down":
			case "up":
			case "cancel":
				Vector3 at = new Vector3( float.Parse( words[1] ), float.Parse( words[2] ), 0f );
				// Each press runs a single Step, which ends with Input.Clear, so the game sees it
				// for exactly one frame.
				if ( Application.platform == RuntimePlatform.Android )
					Input.touches.Add( new Touch { phase = words[0] == "down" ? TouchPhase.Began : words[0] == "up" ? TouchPhase.Ended : TouchPhase.Canceled, position = new Vector2( at.x, at.y ) } );
				Input.mousePosition = at;
				// Both flags stay false for cancel, so a cancel reaches the game only as a touch.
				Input.mouseDown = words[0] == "down";
				Input.mouseUp = words[0] == "up";
				Engine.Step();
				break;
			case "key":
				Input.keysDown.Add( Enum.Parse<KeyCode>( words[1] ) );
				Engine.Step();
				break;
			case "continue":
				game.ContinueFromPausedState();
				break;
			case "sound":
				PreviewLabs.PlayerPrefs.SetBool( "Sound", words[1] == "on" );
				game.WorkOnBackgroundSounds();
				break;
			default:
				throw new FormatException();
		}
	}

	static string Status( RobotController robot )
	{
		return string.Format( "x={0:0.00} y={1:0.00} {2} {3}", robot.transform.position.x, robot.transform.position.y, robot.GetComponent<Animator>().state, robot.getProtected() ? "shielded" : "unshielded" );
	}

	public static void Main( string[] args )
	{
		if ( args.Length > 0 && args[0] == "touch" )
			Application.platform = RuntimePlatform.Android;
		GameController game = BuildScene();
		string line;
		while ( ( line = Console.ReadLine() ) != null )
		{
			try
			{
				Do( game, line );
			}
			catch ( Exception error ) when ( error is FormatException || error is IndexOutOfRangeException || error is ArgumentException )
			{
				// Only parse failures are caught; the bad line gets no status line and the loop
				// goes on.
				Console.WriteLine( "error: can't read \"" + line + "\"" );
				continue;
			}
			Console.WriteLine( "t={0:0.00} score={1} speed={2:0.00} top {3} bottom {4} paused={5}", Time.time, game.m_scoreLabel.m_text, game.m_speed, Status( game.m_topTrackPlayer ), Status( game.m_bottomTrackPlayer ), game.m_bPause );
		}
		Engine.Quit();
	}
}
