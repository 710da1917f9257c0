/*
 * Builds version text from the fixed parts and the mutable Revision, giving "0.9.0", or "0.9.0r3"
 * once Revision is 3; FullNumber is 9000 plus Revision and is not computed from the byte
 * constants.
 */
using System;

namespace AmplifyImpostors
{
	[Serializable]
	public class VersionInfo
	{
		public const byte Major = 0;
		public const byte Minor = 9;
		public const byte Release = 0;
		public static byte Revision = 0; //Release Number

		public static string StaticToString()
		{
			return string.Format( "{0}.{1}.{2}", Major, Minor, Release ) + ( ( Revision > 0 ) ? ( "r" + Revision.ToString() ) : string.Empty );
		}

		public static int FullNumber { get { return ( 9000 + Revision ); } }
		public static string FullLabel { get { return "Version=" + FullNumber; } }
	}
}
