// Small working replacement for the third-party PreviewLabs.PlayerPrefs script, not its code: key/value pairs kept in a file in Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_values;

		static string FilePath { get { return Path.Combine( Application.persistentDataPath, "PlayerPrefs.txt" ); } }

		static Dictionary<string, string> Values()
		{
			if ( s_values == null )
				s_values = File.Exists( FilePath ) ? File.ReadAllLines( FilePath ).Select( line => line.Split( '=', 2 ) ).ToDictionary( pair => pair[0], pair => pair[1] ) : new Dictionary<string, string>();
			return s_values;
		}

		public static int GetInt( string key, int defaultValue ) { return Values().TryGetValue( key, out string value ) ? int.Parse( value ) : defaultValue; }
		public static void SetInt( string key, int value ) { Values()[key] = value.ToString(); }
		public static bool GetBool( string key, bool defaultValue ) { return Values().TryGetValue( key, out string value ) ? bool.Parse( value ) : defaultValue; }
		public static void SetBool( string key, bool value ) { Values()[key] = value.ToString(); }

		public static void Flush()
		{
			Directory.CreateDirectory( Application.persistentDataPath );
			File.WriteAllLines( FilePath, Values().Select( pair => pair.Key + "=" + pair.Value ) );
		}
	}
}
