// Stand-in for the game's server: the galleries' records (part gallery). The item gallery reads
// the item flags of the SYNC_PLAYER reply (ITEM_CORE_FLAG: an item the player has had, one bit an
// item ID), the skill card gallery reads the same flags, the costume gallery the costume flags
// (COSTUME_GALLERY_CORE_FLAG: one bit a costume ID). The server marks an item when the record makes
// a container of it (User.AddContainer) and a costume when a container of the player's is given it
// (User.Wear); SYNC_PLAYER marks what the containers hold too (a record saved before containers were
// marked as they were made). A mark stays when the container is gone (sold, delivered, used as a
// material).
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public sealed partial class User
	{
		/// <summary>The item IDs the player has had (the item gallery's flags).</summary>
		public List<int> GalleryItems = new List<int>();
		/// <summary>The costume IDs the player has had (the costume gallery's flags).</summary>
		public List<int> GalleryCostumes = new List<int>();

		/// <summary>Gives the container the costume, which the costume gallery marks.</summary>
		public void Wear(Container container, int costumeId)
		{
			container.CostumeId = costumeId;
			GalleryHandlers.Mark(GalleryCostumes, new[] { costumeId });
		}
	}

	public static class GalleryHandlers
	{
		const int ItemFlagBytes = 250;			// CItemData.NUM_ITEM_FLAG_BYTE
		const int CostumeFlagBytes = 38;		// CCostumeGalleryData.NUM_COSTUME_FLAG_BYTE

		[Handles(E_PROTO.SYNC_PLAYER)]
		static void SyncPlayer(S_SEND_SYNC_PLAYER_DATA request, S_RECV_SYNC_PLAYER_DATA reply, Session session)
		{
			User user = session.User;
			if (user == null) return;
			Mark(user.GalleryItems, user.Containers.Select(c => c.ItemId));
			Mark(user.GalleryCostumes, user.Containers.Select(c => c.CostumeId));
			reply.ITEM_CORE_FLAG = Flags(user.GalleryItems, ItemFlagBytes);
			reply.COSTUME_GALLERY_CORE_FLAG = Flags(user.GalleryCostumes, CostumeFlagBytes);
		}

		/// <summary>The items had that the item gallery shows (CUIGalleryList.GetAllAndGetGalleryItemNum).</summary>
		public static int ItemNum(User user)
		{
			return user.GalleryItems.Count(id => Master.Int(Master.Row("FixedItemData", id), "galleryNo") != 0);
		}

		/// <summary>The skill cards had of a rank (E_FIX_DEFS_ITEM_RANK), as the skill card gallery counts
		/// them (CUIGalleryList.GetAllAndGetGallerySkillNum): each skill once, carried by an item had
		/// that has a category, shown by the gallery and a playable character's.</summary>
		public static int SkillNum(User user, int rank)
		{
			return user.GalleryItems.Select(id => Master.Row("FixedItemData", id))
				.Where(item => Master.Enum<CFixedItemData.ITEM_CATEGORY_TAG>(item, "category") != CFixedItemData.ITEM_CATEGORY_TAG.NONE)
				.Select(item => Master.Int(item, "skill")).Where(skill => skill > 0).Distinct()
				.Select(skill => Master.Row("FixedSkillData", skill))
				.Count(skill => skill != null && Master.Int(skill, "galleryNo") != 0 && Playable(Master.Int(skill, "characterID")) && Master.Int(skill, "rank") == rank);
		}

		/// <summary>The costumes had that the costume gallery shows (CUIGalleryList.GetAllAndGetGalleryCostumeNum):
		/// with a model, shown by the gallery and a playable character's.</summary>
		public static int CostumeNum(User user)
		{
			return user.GalleryCostumes.Select(id => Master.Row("FixedCostumeData", id))
				.Count(costume => Master.Int(costume, "modelID") > 0 && Master.Int(costume, "galleryNo") != 0 && Playable(Master.Int(costume, "characterID")));
		}

		static bool Playable(int characterId)
		{
			return (bool)Master.Field(typeof(bool), Master.Row("FixedCharacterData", characterId), "playable");
		}

		public static void Mark(List<int> marked, IEnumerable<int> ids)
		{
			foreach (int id in ids)
				if (id > 0 && !marked.Contains(id)) marked.Add(id);
		}

		/// <summary>The IDs as the client's flag bytes: ID n is bit n % 8 of byte n / 8.</summary>
		public static byte[] Flags(IEnumerable<int> ids, int length)
		{
			var flags = new byte[length];
			foreach (int id in ids)
				if (id >> 3 < length) flags[id >> 3] |= (byte)(1 << (id & 7));
			return flags;
		}
	}
}
