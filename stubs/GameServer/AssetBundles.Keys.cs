// Stand-in for the game's server: the master data's key and version, until part data's
// AssetBundles supplies them (then this file goes). CodeKey and InitializationVector are what the
// tables are encrypted with (256-bit Rijndael: 32 bytes each), made at random when the server
// starts; DataVersion is the master data's version (the client compares it with its VersionData);
// LoginBonusDays is the length of the login-bonus cycle (the login-bonus table's rows).
using System;

namespace GameServer
{
	public static partial class AssetBundles
	{
		static readonly Random random = new Random();

		public static readonly byte[] CodeKey = Bytes(32);
		public static readonly byte[] InitializationVector = Bytes(32);
		public static int DataVersion = 1;
		public static int LoginBonusDays = 7;

		static byte[] Bytes(int count)
		{
			var bytes = new byte[count];
			random.NextBytes(bytes);
			return bytes;
		}
	}
}
