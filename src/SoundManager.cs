/// <summary>
/// Reads the Sound setting from the saved prefs, on when it was never set.
/// </summary>
public class SoundManager
{
	public static bool IsSoundEnabled()
	{
		return PreviewLabs.PlayerPrefs.GetBool( "Sound", true );
	}
}
