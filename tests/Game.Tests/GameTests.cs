/*
 * xUnit tests that build the scene with Program.BuildScene, drive it with Program.Do commands, and
 * check positions, pool sizes, saved prefs and console output. Begin clears Engine's static scene,
 * clock and input, points the prefs file at a temp folder and reseeds the keys the game reads
 * before building anew. Because all of this is static, parallel runs are turned off for the
 * assembly. Sounds and new objects show up as the lines the stubs print, which Capture collects,
 * and private controller fields are read by reflection through Field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

public class GameTests
{
	/// <summary>
	/// Pixel points on the 800 by 480 camera: the first two fall on the top and bottom halves, the
	/// last on the pause button.
	/// </summary>
	const string Top = "400 400", Bottom = "400 100", PauseButton = "770 450";

	static GameController Begin( int highScore = 0, int tracksWithHurdles = 2 )
	{
		// Flush then writes under this temp folder rather than the user's data folder.
		Application.persistentDataPath = Path.Combine( Path.GetTempPath(), "GameTests" );
		Application.platform = RuntimePlatform.LinuxPlayer;
		// Must come before BuildScene, whose objects join the static scene list that Reset
		// empties.
		Engine.Reset();
		PreviewLabs.PlayerPrefs.SetInt( "HighScore", highScore );
		PreviewLabs.PlayerPrefs.SetInt( "ShowReplay", 0 );
		PreviewLabs.PlayerPrefs.SetInt( "CurrentScore", 0 );
		PreviewLabs.PlayerPrefs.SetBool( "Sound", true );
		PreviewLabs.PlayerPrefs.SetBool( "ShowHighCelebration", false );
		GameController game = Program.BuildScene();
		// A value of 2 keeps both hurdle pools, 1 empties the top one, and 0 empties both.
		if ( tracksWithHurdles < 2 )
			game.m_hurdlesTopLoaded = Empty( game.m_hurdlesTopLoaded );
		if ( tracksWithHurdles < 1 )
			game.m_hurdlesBottomLoaded = Empty( game.m_hurdlesBottomLoaded );
		return game;
	}

	//Takes the hurdles out of the scene, for an empty pool
	static GameObject[] Empty( GameObject[] hurdles )
	{
		// Inactive objects drop out of Engine.Active, so they get no Update and no triggers, and
		// the game receives an empty pool.
		Array.ForEach( hurdles, item => item.SetActive( false ) );
		return new GameObject[0];
	}

	//Returns what the action printed
	static string Capture( Action action )
	{
		TextWriter console = Console.Out;
		StringWriter said = new StringWriter();
		Console.SetOut( said );
		try
		{
			action();
		}
		finally
		{
			// Restored in finally, so a failing action does not leave the console captured.
			Console.SetOut( console );
		}
		return said.ToString();
	}

	static string Say( GameController game, params string[] commands )
	{
		return Capture( () => Array.ForEach( commands, command => Program.Do( game, command ) ) );
	}

	static T Field<T>( object owner, string name )
	{
		// Reads non-public instance fields only; a wrong name makes GetField return null, and the
		// call then throws NullReferenceException.
		return (T)owner.GetType().GetField( name, BindingFlags.Instance | BindingFlags.NonPublic ).GetValue( owner );
	}

	static int Count( string text, string part )
	{
		// Split yields one more piece than there are matches: two "sound Bark" lines give three
		// pieces, so the count is 2.
		return text.Split( part ).Length - 1;
	}

	static string State( RobotController robot )
	{
		return robot.GetComponent<Animator>().state;
	}

	[Fact]
	public void StartLaysOutTheRun()
	{
		GameController game = Begin( 7 );
		// 0.01 s rounds up to one frame, so this checks the state after the very first Step.
		string said = Say( game, "wait 0.01" );
		Assert.Equal( new[] { 0f, 10.24f, 20.48f }, Array.ConvertAll( game.m_track2RoadsLoaded, item => item.transform.position.x ) );
		Assert.Equal( new[] { 0f, 8f, 16f }, Array.ConvertAll( game.m_mountainsLoaded, item => item.transform.position.x ) );
		Assert.Equal( new[] { 0f, 12f }, Field<List<GameObject>>( game, "m_patternsLoaded" ).ConvertAll( item => item.transform.position.x ) );
		Assert.Equal( 2, Count( said, "instantiate Shield" ) );
		Assert.False( Field<GameObject>( game, "m_protective1" ).activeSelf || game.m_hurdlesTopLoaded[0].activeSelf || game.m_bone.activeSelf );
		Assert.Equal( 4f / 60f, game.m_topTrackPlayer.transform.position.x, 4 );
		Assert.Equal( 7, Field<int>( game, "highScore" ) );
		Assert.True( game.audio.isPlaying );
		Assert.Equal( "0", game.m_scoreLabel.m_text );
	}

	[Fact]
	public void RunMovesRobotsCameraRoadsMountainsAndPatterns()
	{
		GameController game = Begin();
		Say( game, "wait 1" );
		var patterns = Field<List<GameObject>>( game, "m_patternsLoaded" );
		Assert.Equal( 20f, patterns[1].transform.position.x );
		Assert.False( patterns[1].activeSelf );
		Say( game, "wait 2" );
		Assert.True( patterns[1].activeSelf );
		Assert.Equal( game.m_bottomTrackPlayer.transform.position.x + 5f, Camera.main.transform.position.x, 3 );
		Assert.True( game.m_bottomTrackPlayer.transform.position.x > 12f );
		Assert.Equal( 30.72f, game.m_track1RoadsLoaded[0].transform.position.x, 3 );
		Assert.Equal( 24f, game.m_mountainsLoaded[0].transform.position.x );
	}

	[Fact]
	public void HurdlesComeFromThePoolAndGoBack()
	{
		GameController game = Begin( tracksWithHurdles: 1 );
		// Speed starts just below the maximum, so within the wait it should reach m_maxSpeed and
		// not pass it.
		game.m_speed = game.m_maxSpeed - 0.05f;
		Say( game, "wait 2.1" );
		GameObject hurdle = Array.Find( game.m_hurdlesBottomLoaded, item => item.activeSelf );
		Assert.True( hurdle.transform.position.x > Camera.main.transform.position.x + 4f );
		Assert.Equal( 2, Field<List<GameObject>>( game, "m_hurdlesBottomNotInGame" ).Count );
		Assert.Equal( game.m_maxSpeed, game.m_speed );
		// Moving the hurdle 20 units behind the camera puts it out of view, so the game should
		// hand it back to the pool.
		hurdle.transform.position = new Vector3( Camera.main.transform.position.x - 20f, 0f, 0f );
		Say( game, "wait 0.5" );
		Assert.Equal( 3, Field<List<GameObject>>( game, "m_hurdlesBottomNotInGame" ).Count );
		Assert.Equal( 1f, Field<float>( game, "m_bonus" ) );
	}

	[Fact]
	public void ScoreRisesAndBeatingTheHighScoreShowsTheBannerOnce()
	{
		GameController game = Begin( 3 );
		string said = Say( game, "wait 1.1" );
		Assert.Equal( "5", game.m_scoreLabel.m_text );
		GameObject banner = Field<GameObject>( game, "m_highScoreObj" );
		Say( game, "wait 0.7" );
		Assert.Equal( 0f, banner.transform.position.y );
		said += Say( game, "wait 2" );
		Assert.Equal( 6f, banner.transform.position.y );
		Assert.False( banner.activeSelf );
		Assert.Equal( 1, Count( said, "instantiate HighScore" ) );
		// A stored best of 1000 is not beaten in 3 s, so no banner is made.
		Assert.DoesNotContain( "instantiate HighScore", Say( Begin( 1000 ), "wait 3" ) );
	}

	[Fact]
	public void JumpClearsAHurdleAndNotAgainInTheAir()
	{
		GameController game = Begin( tracksWithHurdles: 1 );
		Assert.Contains( "sound Jump", Say( game, "down " + Top, "up " + Top, "wait 0.1" ) );
		Assert.True( game.m_topTrackPlayer.transform.position.y > 4.5f );
		Transform robot = game.m_bottomTrackPlayer.transform;
		GameObject hurdle = null;
		// Steps one frame at a time until a hurdle is within 1.6 units ahead of the bottom robot,
		// giving up at 10 s of game time.
		while ( Time.time < 10f && ( hurdle == null || hurdle.transform.position.x - robot.position.x > 1.6f ) )
		{
			Say( game, "wait 0.01" );
			hurdle = hurdle ?? Array.Find( game.m_hurdlesBottomLoaded, item => item.activeSelf );
		}
		// From the first press to the end is 55 frames, 1 + 1 + 24 + 1 + 1 + 27, about 0.92 s at
		// 1/60 s each. That is longer than the 0.8 s a jump at speed 10 under gravity 25 lasts, so
		// the robot should be down. A second jump from the mid-air press would still be in the
		// air.
		Say( game, "down " + Bottom, "up " + Bottom, "wait 0.4", "down " + Bottom, "up " + Bottom, "wait 0.45" );
		Assert.Equal( -0.9554f, robot.position.y );
		Assert.True( robot.position.x > hurdle.transform.position.x + 1f );
		Assert.Equal( "Run", State( game.m_bottomTrackPlayer ) );
	}

	[Fact]
	public void PauseButtonPausesOnlyAfterAPressOnIt()
	{
		GameController game = Begin();
		// The press starts on the top half and only ends on the button, so it must not count as a
		// pause tap.
		Say( game, "down " + Top, "up " + PauseButton );
		Assert.False( game.m_bPause );
		ButtonState button = Array.Find( GameObject.FindGameObjectsWithTag( "Button" ), item => item.name == "PauseButton" ).GetComponent<ButtonState>();
		Assert.Contains( "sound Click", Say( game, "down " + PauseButton ) );
		Assert.True( button.m_bPressed );
		Assert.Contains( "instantiate PauseScreen", Say( game, "up " + PauseButton ) );
		Assert.True( game.m_bPause );
		Assert.False( button.m_bPressed );
		float x = game.m_topTrackPlayer.transform.position.x;
		Say( game, "wait 1" );
		Assert.Equal( x, game.m_topTrackPlayer.transform.position.x );
	}

	[Fact]
	public void EscapePausesAndContinueResumes()
	{
		GameController game = Begin();
		Assert.Contains( "instantiate RatingScreen", Say( game, "key Escape" ) );
		float x = game.m_bottomTrackPlayer.transform.position.x;
		// Score and position are read right after pausing and must not change during the following
		// second.
		float score = Field<float>( game, "m_score" );
		Say( game, "wait 1" );
		Assert.True( game.m_bPause );
		Assert.Equal( x, game.m_bottomTrackPlayer.transform.position.x );
		Assert.Equal( score, Field<float>( game, "m_score" ) );
		Say( game, "continue", "wait 1" );
		Assert.False( game.m_bPause );
		Assert.True( game.m_bottomTrackPlayer.transform.position.x > x + 3f );
	}

	[Fact]
	public void BoneShieldsBothRobots()
	{
		GameController game = Begin( tracksWithHurdles: 0 );
		Say( game, "wait 8.1" );
		Assert.True( game.m_bone.activeSelf );
		// The bone must sit at one of the robots' ground heights.
		Assert.Contains( game.m_bone.transform.position.y, new[] { 4.13f, -0.9554f } );
		Say( game, "wait 0.5" );
		Assert.Contains( "sound Bark", Say( game, "wait 2.5" ) );
		Assert.False( game.m_bone.activeSelf );
		Assert.True( game.m_topTrackPlayer.getProtected() && game.m_bottomTrackPlayer.getProtected() );
		Assert.True( Field<GameObject>( game, "m_protective2" ).activeSelf );
		Say( game, "wait 9.5" );
		Assert.False( game.m_bone.activeSelf );
		game.removeProtected();
		Assert.False( game.m_topTrackPlayer.getProtected() || game.m_bottomTrackPlayer.getProtected() || Field<GameObject>( game, "m_protective1" ).activeSelf );
	}

	[Fact]
	public void HitEndsTheRunAndSavesTheScore()
	{
		GameController game = Begin();
		string said = Say( game, "wait 7" );
		Assert.Contains( "sound Scream", said );
		Assert.Contains( "sound GameOver", said );
		Assert.Contains( "instantiate GameOverScreen", said );
		Assert.False( game.audio.isPlaying );
		Assert.Equal( "GameOver", State( game.m_topTrackPlayer ) );
		int score = PreviewLabs.PlayerPrefs.GetInt( "CurrentScore", 0 );
		Assert.True( score > 0 );
		Assert.Equal( score, PreviewLabs.PlayerPrefs.GetInt( "HighScore", 0 ) );
		Assert.Equal( 1, PreviewLabs.PlayerPrefs.GetInt( "ShowReplay", 0 ) );
		Assert.True( PreviewLabs.PlayerPrefs.GetBool( "ShowHighCelebration", false ) );
		Assert.Contains( "HighScore=" + score, File.ReadAllText( Path.Combine( Application.persistentDataPath, "PlayerPrefs.txt" ) ) );
		game.CollidedWithHurdle( game.m_topTrackPlayer.gameObject );
		Assert.Equal( "", Say( game, "wait 2" ) );
	}

	[Fact]
	public void GameOverKeepsAHigherStoredScore()
	{
		// A best of 100000 outlasts the 7 s run, so it stays, and no celebration is flagged.
		Say( Begin( 100000 ), "wait 7" );
		Assert.Equal( 100000, PreviewLabs.PlayerPrefs.GetInt( "HighScore", 0 ) );
		Assert.False( PreviewLabs.PlayerPrefs.GetBool( "ShowHighCelebration", false ) );
	}

	[Fact]
	public void ShieldTakesExactlyOneHit()
	{
		GameController game = Begin( tracksWithHurdles: 1 );
		Say( game, "wait 1" );
		// Hands the shield straight to the bottom robot, whose track is the only one with hurdles.
		game.CollidedWithBone( game.m_bottomTrackPlayer.gameObject );
		Assert.Contains( "sound LoseShield", Say( game, "wait 4.5" ) );
		Assert.False( game.m_bottomTrackPlayer.getProtected() || Field<GameObject>( game, "m_protective2" ).activeSelf );
		Assert.Equal( "Run", State( game.m_bottomTrackPlayer ) );
		Assert.Contains( "sound Scream", Say( game, "wait 3.5" ) );
	}

	[Fact]
	public void PuppyBarksTwiceAndTheSoundSettingSilencesEverything()
	{
		GameController game = Begin( tracksWithHurdles: 0 );
		Assert.Equal( 2, Count( Say( game, "wait 4.6" ), "sound Bark" ) );
		// With sound off, an empty capture means no clip played and nothing was instantiated, not
		// even on a jump tap.
		Assert.Equal( "", Say( game, "sound off", "wait 4", "down " + Top, "up " + Top ) );
		Assert.False( game.audio.isPlaying );
		Say( game, "sound on" );
		Assert.True( game.audio.isPlaying );
	}

	[Fact]
	public void TouchesReachTheSameActions()
	{
		GameController game = Begin();
		// Set after Begin, which puts the platform back to LinuxPlayer.
		Application.platform = RuntimePlatform.Android;
		Assert.Contains( "sound Jump", Say( game, "down " + Top, "wait 0.1" ) );
		Assert.True( game.m_topTrackPlayer.transform.position.y > 4.5f );
		ButtonState button = Array.Find( GameObject.FindGameObjectsWithTag( "Button" ), item => item.name == "PauseButton" ).GetComponent<ButtonState>();
		Say( game, "down " + PauseButton, "cancel " + PauseButton );
		Assert.False( button.m_bPressed );
		Say( game, "down " + PauseButton, "up " + PauseButton );
		Assert.True( game.m_bPause );
	}

	[Fact]
	public void QuitEndsTheSessionLog()
	{
		GameController game = Begin();
		Say( game, "wait 1" );
		// Engine.Quit sends OnApplicationQuit to every active behaviour, and the log line must
		// appear in what it prints.
		Assert.Contains( "Session ended", Capture( Engine.Quit ) );
	}

	[Fact]
	public void LevelInfoIsEmpty()
	{
		Assert.Equal( string.Empty, Begin().GetAsString() );
	}

	[Fact]
	public void RandomNumberReachesBothEnds()
	{
		int[] seen = new int[3];
		// RandomNumber widens Random.Range's exclusive top by one, so 0, 1 and 2 should all turn
		// up; the odds of missing one in 300 draws are about 3 × (2/3)^300.
		for ( int iCount = 0; iCount < 300; iCount++ )
			seen[TGUnityUtilities.RandomNumber( 0, 2 )]++;
		Assert.DoesNotContain( 0, seen );
	}
}
