/*
 * Extension methods that turn container or character data into the level parameter used by list
 * elements. A null container, an invalid item ID or missing fixed item data gives
 * SLevelParam.none. Equipment items get their stored level plus one and a max-level flag. Other
 * items and any non-null character get their plain level with the flag false.
 */
using UnityEngine;

internal static class CLevelParamExtention
{
    public static CUIListElementController.SLevelParam GetLevelParam( this CContainerData containerData )
    {
        if( containerData == null ) {
            return CUIListElementController.SLevelParam.none;
        }

        // The item ID is checked for validity before it is used for the fixed-data lookup, and
        // each failed check returns none.
        if( !CGameData.IsItemIDValid( containerData.GetItemID() ) ) {
            return CUIListElementController.SLevelParam.none;
        }

        var itemData = CGameData.GetFixedItemData( containerData.GetItemID() );
        if( itemData == null ) {
            return CUIListElementController.SLevelParam.none;
        }

        if( CFixedItemData.IsItemCategoryEquipment( itemData.category ) ) {

            var rankData = CGameData.GetFixedItemRankData( itemData.rank );
            // The max level is looked up by container ID rather than item ID; e.g. a stored level
            // of 9 against a max of 9 gives isLevelMax true and a shown level of 10.
            bool isLevelMax = containerData.GetLevel() >= CGameData.GetItemMaxLevel( containerData.GetContainerID() );

            return new CUIListElementController.SLevelParam( true, containerData.GetLevel() + 1, isLevelMax );
        }

        return new CUIListElementController.SLevelParam( false, containerData.GetLevel(), false );
    }

    public static CUIListElementController.SLevelParam GetLevelParam( this CCharacterData characterData )
    {
        if( characterData == null ) {
            return CUIListElementController.SLevelParam.none;
        }

        return new CUIListElementController.SLevelParam( true, characterData.GetLevel(), false );
    }


}
