// Stand-in for the game's server: the master data's version and login-bonus cycle, until part
// data's AssetBundles supplies them (then this file goes). DataVersion is the master data's
// version (the client compares it with its VersionData); LoginBonusDays is the length of the
// login-bonus cycle (the login-bonus table's rows).
namespace GameServer
{
	public static partial class AssetBundles
	{
		public static int DataVersion = 1;
		public static int LoginBonusDays { get { return MasterData.Table("FixedLoginBonusData").Count; } }
	}
}
