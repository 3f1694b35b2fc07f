// Scenes of part "town" (shared/PARTS.md): scene name -> the objects it holds (see SceneTable.cs).
namespace Player
{
	public static partial class SceneTable
	{
		static readonly Scene[] townScenes =
		{
			new Scene("MMMainScene", "CMMMainScene"),
			new Scene("Town", "CMMTownScene"),
			new Scene("MMTifanaStoreScene", "CMMTifanaStoreScene"),
			new Scene("MMPamelaStoreScene", "CMMTifanaStoreScene"),
			new Scene("MMQpExchangeScene", "CMMTifanaStoreScene"),
		};
	}
}
