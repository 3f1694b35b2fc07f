// Stand-in for the game's server: the asset bundles it serves (master data, messages, event
// scripts). Part data fills this in; the HTTP side (part net) asks it for each bundle path.
namespace GameServer
{
	public static partial class AssetBundles
	{
		/// <summary>The bundle at a path under the asset-bundle URL, or null (404).</summary>
		public static byte[] Serve(string path)
		{
			return null;
		}
	}
}
